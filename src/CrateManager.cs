/*
 * Shows or hides a storage crate and stacks up to four water bottle instances as its children at
 * fixed offsets, tracking whether the crate is currently usable.
 */
using UnityEngine;

public class CrateManager : MonoBehaviour
{
    [SerializeField]
    private GameObject waterBottle;

    [HideInInspector]
    public int numBottles;

    private bool isActive;

    /// <summary>
    /// Local offsets, scaled down by 2.5 when placed; for example, (0.3, -0.4) becomes (0.12,
    /// -0.16).
    /// </summary>
    private Vector2[] waterPoints = new Vector2[]
    {
        new Vector2(-0.1f, 0.0f),
        new Vector2(0.3f, 0.0f),
        new Vector2(-0.1f, -0.4f),
        new Vector2(0.3f, -0.4f)
    };

    public void EnableBox()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Collider2D>().enabled = true;
        this.isActive = true;
    }

    public void DisableBox()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
        this.isActive = false;
    }
    
    public bool AddBottle()
    {
        // Indices 0 to 3 are placed, so the fifth call finds numBottles at 4 and reports the crate
        // full.
        if (numBottles > 3)
        {
            Debug.Log("Water container full!");
            return false;
        }
        else
        {
            Instantiate(waterBottle, transform.position + new Vector3(waterPoints[numBottles].x / 2.5f, waterPoints[numBottles].y / 2.5f, 0f), transform.rotation, transform);
            numBottles++;
            return true;
        }
    }

    public bool GetIsActive()
    {
        return isActive;
    }
}
