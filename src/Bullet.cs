using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DestroyBullet());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Every bullet removes itself two seconds after spawning, whether or not it hit anything.
    /// </summary>
    IEnumerator DestroyBullet()
    {
        yield return new WaitForSeconds(2);
        Destroy(this.gameObject);
    }
}
