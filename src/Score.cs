/*
 * Counts kills and candy pickups. Kill matches a monster name to increment one counter and its
 * TextMesh, then raises the total; Collect does the same for each candy colour.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	public TextMesh DisplayKills;
	public TextMesh dBatKills;
	public TextMesh dZombieKills;
	public TextMesh dSpiderKills;
	public TextMesh dWitchKills;
	public TextMesh dGhostKills;
	public TextMesh dHandsKills;
	public TextMesh dSkeletonKills;
	
	public TextMesh dRedCandy;
	public TextMesh dWhiteCandy;
	public TextMesh dBlueCandy;
	public TextMesh dGreenCandy;
	public TextMesh dOrangeCandy;
	public TextMesh dPurpleCandy;
	public TextMesh dYellowCandy;
	
	public int TotalKills;
	
	public int BatKills;
	public int ZombieKills;
	public int GhostKills;
	public int WitchKills;
	public int SpiderKills;
	public int SkeletonKills;
	public int HandKills;
	public int SpiderQueenKills;
	
	public int RedCandy;
	public int WhiteCandy;
	public int BlueCandy;
	public int GreenCandy;
	public int OrangeCandy;
	public int PurpleCandy;
	public int YellowCandy;
	
	public void Kill(string Monster)
	{
		

		
		// Names are matched exactly; Spawner and Gravestones rename clones to their prefab names
		// and SpawnMinions to "Spider", which removes the "(Clone)" suffix Instantiate adds.
		if(Monster == "Bat")
		{
			BatKills ++;
			dBatKills.text = BatKills.ToString();
		}
		else if(Monster == "Zombie")
		{
			ZombieKills ++;
			dZombieKills.text = ZombieKills.ToString();
		}
		else if(Monster == "Spider")
		{
			SpiderKills ++;
			dSpiderKills.text = SpiderKills.ToString();
		}
		else if(Monster == "Witch")
		{
			WitchKills ++;
			dWitchKills.text = WitchKills.ToString();
		}
		else if(Monster == "Ghost")
		{
			GhostKills ++;
			dGhostKills.text = GhostKills.ToString();
		}
		else if(Monster == "Zombie Hand" || Monster == "Zombie Hand2")
		{
			HandKills ++;
			dHandsKills.text = HandKills.ToString();
		}
		else if(Monster == "Skeleton")
		{
			SkeletonKills ++;
			dSkeletonKills.text = SkeletonKills.ToString();
		}
		else if(Monster == "Spider Queen")
		{
			// Spider Queen kills increase their counter but update no display text.
			SpiderQueenKills ++;
		}
		
		// Any name, matched or not, raises the total.
		TotalKills ++;
		DisplayKills.text = TotalKills.ToString();
	}
	
	public void Collect(string candy)
	{

		// An unknown colour changes nothing, and no overall candy total is kept.
		if(candy == "Red")
		{
			RedCandy++;
			dRedCandy.text = RedCandy.ToString();
		}
		
		else if(candy == "White")
		{
			WhiteCandy++;
			dWhiteCandy.text = WhiteCandy.ToString();
		}
		else if(candy == "Blue")
		{
			BlueCandy++;
			dBlueCandy.text = BlueCandy.ToString();
		}
		else if(candy == "Green")
		{
			GreenCandy++;
			dGreenCandy.text = GreenCandy.ToString();
		}
		else if(candy == "Orange")
		{
			OrangeCandy++;
			dOrangeCandy.text = OrangeCandy.ToString();
		}
		else if(candy == "Purple")
		{
			PurpleCandy++;
			dPurpleCandy.text = PurpleCandy.ToString();
		}
		else if(candy == "Yellow")
		{
			YellowCandy++;
			dYellowCandy.text = YellowCandy.ToString();
		}
	}
}
