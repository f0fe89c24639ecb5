/*
 * Moves its object upward each frame and destroys the object two seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class ShowDamage : MonoBehaviour
{
    private float speed = 1f;

    private void Start()
    {
        StartCoroutine(Expire());
    }

    private void Update()
    {
        // Multiplying by deltaTime gives one unit per second in local space, whatever the frame
        // rate.
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }

    private IEnumerator Expire()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
