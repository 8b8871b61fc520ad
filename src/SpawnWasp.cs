using UnityEngine;
using System.Collections;

public class SpawnWasp : MonoBehaviour
{
    public GameObject Enemy;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnEnemyWasp());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Enables the wasp 15 seconds after this starts.
    /// </summary>
    IEnumerator SpawnEnemyWasp()
    {
        yield return new WaitForSeconds(15);
        Enemy.SetActive(true);
    }
}
