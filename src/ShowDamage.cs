using UnityEngine;

public class ShowDamage : MonoBehaviour
{
    private float speed = 1f;

    private void Start()
    {
        StartCoroutine(this.Expire());
    }

    private void Update()
    {
        // Moves along local up, one unit per second.
        base.transform.Translate(Vector3.up * this.speed * Time.deltaTime);
    }

    private System.Collections.IEnumerator Expire()
    {
        // Scaled time, so a zero timeScale keeps it alive.
        yield return new WaitForSeconds(2f);
        Object.Destroy(base.gameObject);
    }
}
