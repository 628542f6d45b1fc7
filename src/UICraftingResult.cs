/*
 * Each frame, shows a result text when every ingredient grid has at least one child, or a question
 * mark otherwise.
 */
using UnityEngine;

public class UICraftingResult : MonoBehaviour
{

    public UIGrid[] ingredients;

    private UILabel label;

    void Awake()
    {
        label = GetComponentInChildren<UILabel>();
    }
	
	public void Update()
	{
        if (CheckAllIngredients()) {
            label.text = GetResultText();
        } else {
            label.text = "?";
        }
	}



    private bool CheckAllIngredients()
    {
        if (ingredients == null) {
            Debug.Log("ingredients need to be referenced");
            return false;
        }
        for (int i = 0; i < ingredients.Length; i++) {
            // if the ingredient(i) doesn't have any child
            if (ingredients[i].GetChildList().size == 0) {
                return false;
            }
        }
        return true;
    }

    private string GetResultText()
    {
        // One counter per supply type, indexed by enum value, so the enum values must run from 0
        // without gaps.
        var supplyOccurrances = new int[System.Enum.GetValues(typeof(Const.SupplyTypes)).Length];
        // get the ocurrances of each ingredient
        for (int i = 0; i < ingredients.Length; i++) {
            // Only the first child of each grid is counted.
            var type = ingredients[i].GetChild(0).GetComponent<UISupply>().SupplyType;
            supplyOccurrances[(int)type]++;
        }

        // look for results

        // 3 burgers
        if (supplyOccurrances[(int)Const.SupplyTypes.Burger] == 3) {
            // With three slots all holding burgers this returns "B"; Burger is checked before
            // HotDog, and any other mix gives "...".
            return "B";
        }
        // 3 hotdogs
        if (supplyOccurrances[(int)Const.SupplyTypes.HotDog] == 3) {
            return "H";
        }

        return "...";
    }
}
