/*
 * Shows or hides a drying rack and hangs up to four meat instances as children at fixed offsets,
 * tracking whether the rack is usable.
 */
using UnityEngine;

public class RackManager : MonoBehaviour
{
    [SerializeField]
    private GameObject meat;

    [HideInInspector]
    public int numMeat;

    private bool isActive;

    private Vector2[] meatPoints = new Vector2[]
    {
        new Vector2(-0.192f, 0.112f),
        new Vector2(-0.083f, 0.080f),
        new Vector2(0.042f, 0.106f),
        new Vector2(0.174f, 0.106f)
    };

    public void EnableRack()
    {
        // GetComponentsInChildren includes this object and any hanging meat, so disabling the rack
        // also hides meat already added.
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
        {
            sprite.enabled = true;
        }
        GetComponent<Collider2D>().enabled = true;
        this.isActive = true;
    }

    public void DisableRack()
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
        {
            sprite.enabled = false;
        }
        GetComponent<Collider2D>().enabled = false;
        this.isActive = false;
    }

    public bool AddMeat()
    {
        if (numMeat > 3)
        {
            Debug.Log("Drying rack full");
            return false;
        }
        else
        {
            // Offsets are used unscaled, unlike the crate's bottle points. The fifth call finds
            // numMeat at 4 and returns false.
            Instantiate(meat, transform.position + new Vector3(meatPoints[numMeat].x, meatPoints[numMeat].y, 0f), transform.rotation, transform);
            numMeat++;
            return true;
        }  
    }

    public bool GetIsActive()
    {
        return isActive;
    }
}
