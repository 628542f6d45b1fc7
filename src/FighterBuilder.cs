/*
 * Reveals a fighter toy piece by piece. Start makes the materials transparent through
 * MaterialChanger. Each ShowNextPiece makes the next mesh renderer opaque and spawns effects at
 * its root bone.
 */
using UnityEngine;

[RequireComponent(typeof(Fighter))]
public class FighterBuilder : MonoBehaviour
{

	private MaterialChanger _materialChanger;
	
	//REFERENCES
	public SkinnedMeshRenderer[] meshRenderers;
	public Object fxPartPrefab;
	public Object fxFloorPrefab;
	public Object fxBodyPrefab;
	public Object fxBonePrefab;
	
	private int testPieceId;
	
	void Awake()
	{
		_materialChanger = GetComponent<MaterialChanger>();
	}
	
	void Start()
	{		
		HideAll();
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{
		
		
	}
	
	void ShowNextPiece()
	{
		ShowPiece(testPieceId);
		testPieceId++;		
	}
	
	void HideAll()
	{
		_materialChanger.SwitchToTransparent();
	}
	
	void ShowPiece(int toyPiecesId)
	{
		// Once testPieceId passes the last renderer, it only prints a message, and ShowNextPiece
		// keeps raising the counter.
		if (toyPiecesId >= meshRenderers.Length) {
			print("All pieces unlocked!");
			return;
		}
		
		_materialChanger.SwitchToOpaque(meshRenderers[toyPiecesId]);
		OnAddPieceFx(meshRenderers[toyPiecesId].rootBone);
	}
	
	public void OnAddPieceFx(Transform bone)
	{
		var fxPart = Instantiate(fxPartPrefab) as GameObject;
		fxPart.transform.parent = bone;
		fxPart.transform.localPosition = Vector3.zero;
		// The rotation is set in world space and randomised for each spawn.
		fxPart.transform.rotation = Quaternion.Euler(Random.insideUnitSphere * Random.Range(0.0f, 360.0f));
		
		// This bone effect is placed at the bone's position but not parented to it.
		Instantiate(fxBonePrefab, bone.position, Quaternion.identity);
	}
}
