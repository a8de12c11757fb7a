/*
 * Stores resource counts only as HUD text in the form "x N", parsing and rewriting that text on
 * every read and write, plus a separate blanket flag shown by an icon. AddToInventory raises a
 * count by matching the pickup's name, and the Get/Set pairs let HouseFiller spend resources.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInventory : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI waterText;
    [SerializeField]
    private TextMeshProUGUI foodText;
    [SerializeField]
    private TextMeshProUGUI woodText;
    [SerializeField]
    private TextMeshProUGUI stringText;
    [SerializeField]
    private Image blanketImage;

    private bool hasBlanket;

    void Start()
    {
        // These strings seed the counters. Every getter strips the two-character "x " prefix, so
        // the text must keep that format.
        waterText.text = "x 0";
        foodText.text = "x 0";
        woodText.text = "x 0";
        stringText.text = "x 0";
        blanketImage.enabled = false;
    }

    public void AddToInventory(string resourceName)
    {
        // Matched by substring in this order, so names carrying Unity's "(Clone)" suffix still
        // match, and the first fitting word wins.
        if (resourceName.Contains("Water"))
        {
            Debug.Log("Water added to inventory");
            // For example, "x 3" yields "3", which is parsed to 3 and written back as "x 4".
            waterText.text = "x " + (int.Parse(waterText.text.Substring(2)) + 1);
        }
        else if (resourceName.Contains("Food"))
        {
            Debug.Log("Food added to inventory");
            foodText.text = "x " + (int.Parse(foodText.text.Substring(2)) + 1);
        }
        else if (resourceName.Contains("Wood"))
        {
            Debug.Log("Wood added to inventory");
            woodText.text = "x " + (int.Parse(woodText.text.Substring(2)) + 1);
        }
        else if (resourceName.Contains("String"))
        {
            Debug.Log("String added to inventory");
            stringText.text = "x " + (int.Parse(stringText.text.Substring(2)) + 1);
        }
        else if (resourceName.Contains("Blanket"))
        {
            blanketImage.enabled = true;
            hasBlanket = true;
        }
        // The chime plays for any name, including names that match no branch.
        AudioManager.instance.Play("Chime");
    }

    public int GetNumWood()
    {
        return int.Parse(woodText.text.Substring(2));
    }

    public void SetNumWood(int num)
    {
        woodText.text = "x "+num;
    }

    public int GetNumString()
    {
        return int.Parse(stringText.text.Substring(2));
    }

    public void SetNumString(int num)
    {
        stringText.text = "x " + num;
    }

    public bool GetHasBlanket()
    {
        return hasBlanket;
    }

    public int GetNumFood()
    {
        return int.Parse(foodText.text.Substring(2));
    }

    public void SetNumFood(int num)
    {
        foodText.text = "x " + num;
    }

    public int GetNumWater()
    {
        return int.Parse(waterText.text.Substring(2));
    }

    public void SetNumWater(int num)
    {
        waterText.text = "x " + num;
    }
}
