/*
 * Treats the rug trigger as the house door. Entering hides all Roofing tilemaps, opens the build
 * menu and deposits supplies; leaving restores the roofs and respawns resources.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class WelcomeRug : MonoBehaviour
{
    private GameObject[] roofing;

    void Start()
    {
        // Roofing objects are gathered once here and shown at the start.
        roofing = GameObject.FindGameObjectsWithTag("Roofing");
        foreach (GameObject roof in roofing)
        {
            roof.GetComponent<TilemapRenderer>().enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            foreach (GameObject roof in roofing)
            {
                roof.GetComponent<TilemapRenderer>().enabled = false;
            }
            // OpenMenu pauses time before the deposit runs; both are looked up on the
            // GameManager-tagged object.
            GameObject.FindGameObjectWithTag("GameManager").GetComponent<HouseFiller>().OpenMenu();
            GameObject.FindGameObjectWithTag("GameManager").GetComponent<HouseFiller>().DepositFoodAndWater();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            foreach (GameObject roof in roofing)
            {
                roof.GetComponent<TilemapRenderer>().enabled = true;
            }
            GameObject.FindGameObjectWithTag("GameManager").GetComponent<ResourceSpawner>().SpawnResources();
        }
    }
}
