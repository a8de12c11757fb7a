/*
 * Repopulates the map with pickups. Each SpawnResources call clears the Resource-tagged objects,
 * rolls a chance at every food, water and wood point, places string at two distinct points, and
 * places the blanket only on the first call. It runs in Awake and again whenever WelcomeRug sees
 * the player leave the house.
 */
using UnityEngine;

public class ResourceSpawner : MonoBehaviour
{
    #region Variables
    [Header("Arrays")]
    [SerializeField]
    private Transform[] foodPoints;
    [SerializeField]
    private Transform[] waterPoints;
    [SerializeField]
    private Transform[] woodPoints;
    [SerializeField]
    private Transform[] stringPoints;
    [SerializeField]
    private Transform[] blanketPoints;

    [Header("Objects")]
    [SerializeField]
    private GameObject foodPickup;
    [SerializeField]
    private GameObject waterPickup;
    [SerializeField]
    private GameObject woodPickup;
    [SerializeField]
    private GameObject stringPickup;
    [SerializeField]
    private GameObject blanketPickup;

    [Header("Other")]
    [SerializeField]
    private Transform resourceParent;

    private bool blanketCanPlace = true;

    #endregion

    #region StartMethods
    void Awake()
    {
        SpawnResources();
    }

    public void SpawnResources()
    {
        GameObject[] resources = GameObject.FindGameObjectsWithTag("Resource");

        foreach (GameObject resource in resources)
        {
            // Destroy takes effect at the end of the frame, after the new pickups are created.
            Destroy(resource);
        }

        foreach (Transform possibleSpawn in foodPoints)
        {
            // Random.Range with ints excludes 100, so values 41 to 99 pass: a 59% chance per
            // point.
            if (Random.Range(0, 100) > 40)
            {                
                Instantiate(foodPickup, possibleSpawn.position, possibleSpawn.rotation, resourceParent);
            }
        }

        foreach (Transform possibleSpawn in waterPoints)
        {
            if (Random.Range(0, 100) > 40)
            {                
                Instantiate(waterPickup, possibleSpawn.position, possibleSpawn.rotation, resourceParent);
            }
        }

        foreach (Transform possibleSpawn in woodPoints)
        {
            // Values 51 to 99 pass, a 49% chance per wood point.
            if (Random.Range(0, 100) > 50)
            {                
                Instantiate(woodPickup, possibleSpawn.position, possibleSpawn.rotation, resourceParent);
            }
        }

        // Rerolls ndx2 until it differs from ndx1, which requires at least two string points.
        int ndx1 = Random.Range(0, stringPoints.Length);
        int ndx2 = Random.Range(0, stringPoints.Length);
        while (ndx2 == ndx1)
        {
            ndx2 = Random.Range(0, stringPoints.Length);
        }
        Instantiate(stringPickup, stringPoints[ndx1].position, stringPoints[ndx1].rotation, resourceParent);
        Instantiate(stringPickup, stringPoints[ndx2].position, stringPoints[ndx2].rotation, resourceParent);

        // Cleared after the first placement, so later respawns add no new blanket.
        if (blanketCanPlace)
        {
            int ndx = Random.Range(0, blanketPoints.Length);
            Instantiate(blanketPickup, blanketPoints[ndx].position, blanketPoints[ndx].rotation, resourceParent);
            blanketCanPlace = false;
        }
        
    }
    #endregion
}
