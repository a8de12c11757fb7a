/*
 * When the collider named Player enters this trigger, adds the pickup to the player's inventory by
 * its object name, then destroys itself.
 */
using UnityEngine;

public class ResourcePickup : MonoBehaviour
{
    private PlayerInventory playerInventory;
    void Awake()
    {
        playerInventory = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInventory>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Checks the object name, not its tag.
        if (collision.name == "Player")
        {
            playerInventory.AddToInventory(transform.name);
            Destroy(gameObject);
        }
    }
}
