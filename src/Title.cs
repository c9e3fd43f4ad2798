/*
 * Builds the title screen's 3D showcase. Start creates the player character under contentPanel
 * with a box collider and gives it the saved skin. It then spawns four skinned pets in a row, and
 * all of them play one randomly picked animation. Update lets the player spin whatever the mouse
 * ray hits by dragging sideways. The parent canvas must carry MainScene, whose name tables are
 * read in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Title : MonoBehaviour 
{
	public Transform contentPanel;

	Dictionary<string, CharacterInfoClass> characterInfoDictionary = new Dictionary<string, CharacterInfoClass>();
	
	RectTransform canvasObject;
	float centerXPos;
	float centerYPos;
	public int myCharacterIndex;
	GameObject characterObject;
	GameObject petObj;
	private string[] CHARACTER_ANIMATION_INFO = {"funny_1", "funny_2", "funny_3", "funny_4", "funny_5", "funny_6", "funny_7", "funny_8", "funny_9", "funny_10", "funny_11"};
	private GameObject[] petObjects;
	private string[,] CHARACTER_INFO_NAME;
	private string[,] PET_INFO_NAME;
	/// <summary>
	/// Pixels of drag offset per degree of rotation applied each frame.
	/// </summary>
	float mSensorX = 90.0f;
	private bool isDrag;
	float sDragPosX;
	float pDragPosX;
	float cDragPosX;
	Transform selectedCharacter;
	
	int animationIndex;

	// Use this for initialization
	void Start () 
	{
		canvasObject = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
		centerXPos = canvasObject.position.x;
		centerYPos = canvasObject.position.y;
		// With int bounds the upper value 11 is excluded, so the index covers exactly the eleven
		// animation names.
		animationIndex = Random.Range(0, 11);
		CHARACTER_INFO_NAME = GetComponentInParent<Canvas>().GetComponent<MainScene>().CHARACTER_INFO_NAME;
		PET_INFO_NAME = GetComponentInParent<Canvas>().GetComponent<MainScene>().PET_INFO_NAME;
		
		characterObject = new GameObject("p");
		characterObject.transform.localPosition = new Vector3(centerXPos, centerYPos, 4);
		characterObject.transform.parent = contentPanel;
		// The box is 3 by 2 units and centered 1 unit up, which gives the drag raycast something
		// to hit.
		BoxCollider characterBoxCollider = characterObject.AddComponent<BoxCollider>();
		characterBoxCollider.center = new Vector3(0, 1.0f, 0);
		characterBoxCollider.size = new Vector3(3.0f, 2.0f, 1.0f);
		characterObject.transform.localPosition = new Vector3(0, -0.85f, 4);
		
		GameObject characterModel = Instantiate(CharacterSkinSets.CHARACTER_MODEL_PREFAB);
		characterModel.transform.parent = characterObject.transform;
		characterModel.transform.name = "child";
		characterModel.transform.localPosition = new Vector3(0, 0, 0);
		characterModel.transform.localRotation = new Quaternion(0, 180, 0, 0);
		characterModel.transform.localScale = new Vector3(1, 1, 1);
		characterModel.transform.GetComponent<Animator>().Play(CHARACTER_ANIMATION_INFO[animationIndex]);

		loadMyCharacter();
		loadMyPets();
	}

	void loadMyCharacter()
	{
		EasySaveManager esm = GameObject.Find("DataObject").GetComponent<EasySaveManager>();

		if(esm.checkMyStuffExist(esm.MY_CHARACTER_INDEX))
		{
			myCharacterIndex = esm.getMyStuffIndex(esm.MY_CHARACTER_INDEX);

			DSPCharacterSet(myCharacterIndex, characterObject.transform);
		}
	}

	void loadMyPets()
	{
		// The prefab is loaded once as a template, cloned per pet and destroyed after the loop, so
		// only the clones remain.
		petObj = Instantiate(Resources.Load("Prefabs/TeddyBear")) as GameObject;

		petObjects = new GameObject[4];
		
		for(int i = 0; i < PET_INFO_NAME.GetLength(0); i++)
		{
			petObjects[i] = new GameObject("pet" + i);
			petObjects[i].transform.localPosition = new Vector3(centerXPos, centerYPos, 3);
			petObjects[i].transform.parent = contentPanel;
			petObjects[i].transform.localPosition = new Vector3(-3 + i * 2, -0.85f, 6);
			
			GameObject petModel = Instantiate(petObj);
			petModel.transform.parent = petObjects[i].transform;
			petModel.transform.name = "child";
			petModel.transform.localPosition = new Vector3(0, 0, 0);
			petModel.transform.localRotation = new Quaternion(0, 180, 0, 0);
			petModel.transform.localScale = new Vector3(1, 1, 1);
			petModel.transform.GetComponent<Animator>().Play(CHARACTER_ANIMATION_INFO[animationIndex]);
			DSPPetSet(i, petObjects[i].transform);
		}
		
		// These fixed x values replace the loop's -3 + i * 2 spacing, giving the row -4, -1.5,
		// 1.5, 4. This needs exactly four pets, the size of petObjects.
		petObjects[0].transform.localPosition = new Vector3(-4.0f, -0.85f, 6);
		petObjects[1].transform.localPosition = new Vector3(-1.5f, -0.85f, 6);
		petObjects[2].transform.localPosition = new Vector3(1.5f, -0.85f, 6);
		petObjects[3].transform.localPosition = new Vector3(4.0f, -0.85f, 6);

		Destroy(petObj);
	}

	void DSPCharacterSet(int num, Transform trf)
	{
		SkinnedMeshRenderer[] childRenderers = trf.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		foreach(SkinnedMeshRenderer childRenderer in childRenderers)
		{
			// Reading material gives each renderer its own material instance, so the skin change
			// does not reach other objects that share the asset's material.
			childRenderer.material.SetTexture("_MainTex", CharacterSkinSets.CHARACTER_SKIN_TEXTURE[num]);
		}
	}

	void DSPPetSet(int num, Transform trf)
	{
		SkinnedMeshRenderer[] childRenderers = trf.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		foreach(SkinnedMeshRenderer childRenderer in childRenderers)
		{
			childRenderer.material.SetTexture("_MainTex", CharacterSkinSets.GetPetSkin(num));
		}
	}
	
	void Update()
	{
		// A character index of -1 turns off all drag rotation.
		if(myCharacterIndex == -1)
			return;

		if(Input.GetMouseButtonDown(0) == true)
		{
			// Presses in the bottom 150 pixels of the screen are ignored, so they cannot start a
			// drag.
			if(Input.mousePosition.y < 150.0f)
			{
				return;
			}

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;

			if (Physics.Raycast(ray, out hitInfo, 500))
			{
				if ((bool)hitInfo.transform)
				{
					sDragPosX = Input.mousePosition.x;
					pDragPosX = sDragPosX;
					isDrag = true;
					selectedCharacter = hitInfo.transform;
				}
			}
		}

		if(isDrag == true)
		{
			cDragPosX = Input.mousePosition.x;

			if(Input.GetMouseButtonUp(0))
			{
				isDrag = false;
			}
			else
			{
				if(pDragPosX == cDragPosX)
				{
					sDragPosX = pDragPosX;
				}
				else
				{
					// Each frame turns by the offset from sDragPosX divided by 90 degrees. A start
					// at 300 with the pointer at 390 turns -1 degree per frame. When the pointer
					// stops, sDragPosX moves to it, so spinning stops until the pointer moves
					// again.
					selectedCharacter.Rotate(new Vector3(0, ((sDragPosX - cDragPosX) / mSensorX), 0));
				}

				pDragPosX = cDragPosX;
			}
		}
	}
}
