/*
 * Drives the house build menu. Start resets the furniture to its starting state. Each Enable
 * method spends wood or string from PlayerInventory to reveal an item and then greys out its
 * button. DepositFoodAndWater moves carried water and food into active crates and racks. Crates
 * and racks are enabled in order, first then second, and the deposit logic depends on that order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HouseFiller : MonoBehaviour
{
    #region Variables
    [SerializeField]
    private GameObject buildMenu;

    [SerializeField]
    private GameObject sleepingBag;
    [SerializeField]
    private GameObject bed;
    [SerializeField]
    private GameObject blanket;

    [SerializeField]
    private GameObject oldRug;
    [SerializeField]
    private GameObject newRug;

    [SerializeField]
    private GameObject crateOne;
    [SerializeField]
    private GameObject crateTwo;

    [SerializeField]
    private GameObject rackOne;
    [SerializeField]
    private GameObject rackTwo;

    [SerializeField]
    private GameObject table;
    [SerializeField]
    private GameObject chair;

    [Header("Buttons")]
    [SerializeField]
    private Button crateButton;
    [SerializeField]
    private Button rackButton;
    [SerializeField]
    private Button bedButton;
    [SerializeField]
    private Button tableChairButton;
    [SerializeField]
    private Button rugButton;
    [SerializeField]
    private Button blanketButton;


    private CrateManager crateOneManager;
    private CrateManager crateTwoManager;

    private RackManager rackOneManager;
    private RackManager rackTwoManager;

    /// <summary>
    /// Count of crates or racks built so far, from 0 to 2; it selects which manager the next
    /// purchase enables.
    /// </summary>
    private int numCrates;
    private int numRacks;

    private PlayerInventory inventory;
    #endregion

    #region StartMethods
    // Start is called before the first frame update
    void Start()
    {
        buildMenu.SetActive(false);

        sleepingBag.SetActive(true);
        bed.SetActive(false);
        blanket.SetActive(false);

        oldRug.SetActive(true);
        newRug.SetActive(false);

        crateOneManager = crateOne.GetComponent<CrateManager>();
        crateTwoManager = crateTwo.GetComponent<CrateManager>();

        rackOneManager = rackOne.GetComponent<RackManager>();
        rackTwoManager = rackTwo.GetComponent<RackManager>();

        crateOneManager.DisableBox();
        crateTwoManager.DisableBox();

        rackOneManager.DisableRack();
        rackTwoManager.DisableRack();

        table.SetActive(false);
        chair.SetActive(false);

        // Stays off until EnableBed builds the bed, so the blanket needs a bed first.
        blanketButton.interactable = false;

        inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInventory>();
    }
    #endregion

    #region HouseFiller

    public void OpenMenu()
    {
        buildMenu.SetActive(true);
        // Setting timeScale to 0 stops scaled time while the menu is open; CloseMenu restores it
        // to 1.
        Time.timeScale = 0;
    }

    public void CloseMenu()
    {
        buildMenu.SetActive(false);
        Time.timeScale = 1f;
    }

    public void EnableBed()
    {
        // Costs 2 wood; for example, 3 wood leaves 1. Swaps the sleeping bag for the bed and
        // unlocks the blanket button.
        if (inventory.GetNumWood() >= 2)
        {
            bed.SetActive(true);
            sleepingBag.SetActive(false);
            inventory.SetNumWood(inventory.GetNumWood() - 2);
            bedButton.interactable = false;
            blanketButton.interactable = true;
        }
    }

    public void AddBlanket()
    {
        // Needs the blanket pickup flag but consumes nothing from the inventory.
        if (inventory.GetHasBlanket())
        {
            this.blanket.SetActive(true);
            this.blanketButton.interactable = false;
        }
    }

    public void EnableNewRug()
    {
        // Costs 2 string and replaces the old rug.
        if (inventory.GetNumString() >= 2)
        {
            oldRug.SetActive(false);
            newRug.SetActive(true);
            inventory.SetNumString(inventory.GetNumString() - 2);
            this.rugButton.interactable = false;
        }
    }

    public void EnableCrate()
    {
        // Each crate costs 1 wood. The first call enables crate one; the second enables crate two
        // and disables the button, so crate two is never active without crate one. With no wood,
        // nothing changes.
        if (numCrates == 0 && inventory.GetNumWood() >= 1)
        {
            crateOneManager.EnableBox();
            numCrates++;
            inventory.SetNumWood(inventory.GetNumWood() - 1);
        }
        else if (numCrates == 1 && inventory.GetNumWood() >= 1)
        {
            crateTwoManager.EnableBox();
            numCrates++;
            inventory.SetNumWood(inventory.GetNumWood() - 1);
            crateButton.interactable = false;
        }
    }

    public void EnableRack()
    {
        // Same two-step purchase as the crates, at one wood per rack.
        if (numRacks == 0 && inventory.GetNumWood() >= 1)
        {
            rackOneManager.EnableRack();
            numRacks++;
            inventory.SetNumWood(inventory.GetNumWood() - 1);
        }
        else if (numRacks == 1 && inventory.GetNumWood() >= 1)
        {
            rackTwoManager.EnableRack();
            numRacks++;
            inventory.SetNumWood(inventory.GetNumWood() - 1);
            rackButton.interactable = false;
        }
    }

    public void EnableTableChair()
    {
        // The table and chair are bought together for 2 wood.
        if (inventory.GetNumWood() >= 2)
        {
            table.SetActive(true);
            chair.SetActive(true);
            inventory.SetNumWood(inventory.GetNumWood() - 2);
            this.tableChairButton.interactable = false;
        }
    }

    public void DepositFoodAndWater()
    {
        // Counts are read once, so the loops run a fixed number of times even though the inventory
        // is decremented inside them.
        int numWater = inventory.GetNumWater();
        int numFood = inventory.GetNumFood();
        for (int i = 0; i < numWater; i++)
        {
            // Crate two is tried only once crate one is full, relying on crate two never being
            // active alone. Each success removes one bottle, and failures leave the water in the
            // inventory. For example, 6 water with both crates empty: four go to crate one, two to
            // crate two, and water ends at 0. With 10 water, 2 remain.
            if (crateOneManager.GetIsActive())
            {
                if (!crateOneManager.AddBottle())
                {
                    if (crateTwoManager.GetIsActive())
                    {
                        if (crateTwoManager.AddBottle())
                        {
                            inventory.SetNumWater(inventory.GetNumWater()-1);
                        }
                    }
                }
                else
                {
                    inventory.SetNumWater(inventory.GetNumWater() - 1);
                }
            }
        }

        for (int i = 0; i < numFood; i++)
        {
            // Food follows the same pattern with the racks, four pieces each.
            if (rackOneManager.GetIsActive())
            {
                if (!rackOneManager.AddMeat())
                {
                    if (rackTwoManager.GetIsActive())
                    {
                        if (rackTwoManager.AddMeat())
                        {
                            inventory.SetNumFood(inventory.GetNumFood() - 1);
                        }
                    }
                }
                else
                {
                    inventory.SetNumFood(inventory.GetNumFood() - 1);
                }
            }
        }
    }
    #endregion
}
