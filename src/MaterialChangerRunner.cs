/*
 * Swaps one material slot, materialId, on every child skinned mesh renderer of a Runner to the
 * chosen reskin. It also records that choice as the champion's equipped reskin in GlobalVars. The
 * choice is written only outside a game, or when this runner is the game's player, so opponents do
 * not change the saved selection. currentReskin indexes reskins: NextMaterial cycles it,
 * ApplySelectedMaterial loads it from GlobalVars, and ApplyMaterialByReskinIcon sets it directly.
 */
using UnityEngine;

[RequireComponent (typeof (Runner))]
public class MaterialChangerRunner : MonoBehaviour
{
    #region vars

    [SerializeField]
    private int materialId;
    private SkinnedMeshRenderer[] meshRenderers;
    public ReskinInfo[] reskins;
    private int currentReskin;
    private Runner runner;

    #endregion

    #region properties

    //properties
    public ReskinInfo CurrentReskin
    {
        // Throws when reskins is empty or currentReskin is past its end.
        get { return reskins[currentReskin]; }
    }

    #endregion



    void Awake()
    {
        // The renderers are collected once here, so renderers added later are not reskinned.
        meshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        runner = GetComponent<Runner>();
    }

    public void ApplySelectedMaterial()
    {
        if (!GlobalVars.Instance.OnGame() || Game.Instance.Player == runner)
        {
            // During a game, a runner that is not the player keeps its current index instead of
            // loading the saved one.
            currentReskin = GlobalVars.Instance.GetEquippedReskin(runner.champion);        
        }
        UpdateMaterial();
    }

    public string NextMaterial()
    {
        // The index wraps around: with 3 reskins, index 2 goes to 0.
        currentReskin = (currentReskin + 1) % reskins.Length;
        return UpdateMaterial();
    }

    public string ApplyMaterialByReskinIcon(Texture iconTexture, int id, bool equip)
    {
        ReskinInfo reskinInfo = GetReskinInfoByIcon(iconTexture);

        // The stored index comes from id, while the material shown comes from the icon match.
        currentReskin = id;

        //apply
        foreach (SkinnedMeshRenderer renderer in meshRenderers)
        {
            // renderer.materials returns an array copy. The slot is edited on that copy and the
            // whole array is assigned back.
            Material[] materials = renderer.materials;
            materials[materialId] = reskinInfo.material;
            renderer.materials = materials;
        }

        if (!GlobalVars.Instance.OnGame() || Game.Instance.Player == runner)
        {
            // Unlike UpdateMaterial, saving here depends on equip, so a skin can be shown without
            // being equipped.
            if (equip)
                GlobalVars.Instance.SetEquippedReskin(runner.champion, currentReskin);
        }
        
        return reskinInfo.material.name;
    }

    private string UpdateMaterial()
    {
        foreach (SkinnedMeshRenderer renderer in meshRenderers)
        {
            Material[] materials = renderer.materials;
            materials[materialId] = reskins[currentReskin].material;
            renderer.materials = materials;
        }

        if (!GlobalVars.Instance.OnGame() || Game.Instance.Player == runner)
        {
            GlobalVars.Instance.SetEquippedReskin(runner.champion, currentReskin);        
        }
        return reskins[currentReskin].material.name;
    }


    /// <summary>
    /// A linear scan that compares texture references. If several entries match, the last one wins;
    /// if none match, a new ReskinInfo is returned.
    /// </summary>
    public ReskinInfo GetReskinInfoByIcon(Texture iconTexture)
    {
        ReskinInfo retVal = new ReskinInfo();
        foreach (ReskinInfo reskinInfo in reskins)
        {
            if (reskinInfo.iconTexture == iconTexture)
            {
                retVal = reskinInfo;
            }
        }
        return retVal;
    }

}
