/*
 * Shows every character as a horizontally scrolling carousel of 3D models, one slot per row of
 * CHARACTER_INFO_NAME, and lets the player drag or flick it to pick one. Start gathers the save
 * manager, store manager and names. CreateList then builds slot objects p0 to pN-1 under the blank
 * transform, whose x offset is the scroll position, and Update turns that offset into
 * characterIndex every frame. Drag, flick and snap move only that parent, while each slot's z
 * depth is lowest for the chosen model and higher the farther a slot lies from it. Purchase state
 * from the saved character dictionary picks skin textures, animations and the price label.
 * listRefresh sets isPurchase on the current character, saves it and redraws its slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListCharacter : MonoBehaviour
{
				DataSet dataSet;
				EasySaveManager esm;
				OpenIABManager openInAppManager;
				
				public Transform contentPanel;
				
				public UnityEngine.UI.Text charInfoText;
				public UnityEngine.UI.Text selectButtonText;
				public UnityEngine.UI.Image selectButtonImage;
				
				/// <summary>
				/// Spacing between slots in world units.
				/// </summary>
				float centerXPos, centerYPos, charGabDis=2f;
				
				/// <summary>
				/// Idle animations for characters whose isPurchase is set. Random.Range(0,11) picks
				/// an index from 0 to 10, so this list and that bound must keep the same length.
				/// </summary>
				string[] CHARACTER_ANIMATION_INFO = new string[] {"funny_1","funny_2","funny_3","funny_4","funny_5","funny_6","funny_7","funny_8","funny_9","funny_10","funny_11"};
				
				/// <summary>
				/// Rows are characters. Column 0 is the name, used both as the dictionary key and,
				/// split on underscores, as the label text.
				/// </summary>
				string[,] CHARACTER_INFO_NAME;
				
				/// <summary>
				/// Recomputed from the scroll position every Update and clamped to
				/// 0..characterTotalLength-1. Its value when Start runs decides which slot is
				/// centered first.
				/// </summary>
				public int characterIndex;
				
				/// <summary>
				/// Keyed by character name, and every lookup below expects an entry for each name
				/// in CHARACTER_INFO_NAME. The field stays null until the save tag exists.
				/// </summary>
				Dictionary<string, CharacterInfoClass> characterInfoDictionary;

				/// <summary>
				/// aniCnt counts the frames of the current push-in or push-back animation, and both
				/// animations end when it reaches 8.
				/// </summary>
				int characterTotalLength, aniCnt;

				// Use this for initialization
				void Start ()
				{
								dataSet = GameObject.Find ("DataObject").GetComponent<DataSet>();
								
								esm = GameObject.Find ("DataObject").GetComponent<EasySaveManager>();
								openInAppManager = GameObject.Find ("OpenIABManager").GetComponent<OpenIABManager>();

								centerXPos = base.GetComponentInParent<Canvas> ().GetComponent<RectTransform>().position.x;
								centerYPos = base.GetComponentInParent<Canvas> ().GetComponent<RectTransform>().position.y;
								
								CHARACTER_INFO_NAME = base.GetComponentInParent<Canvas> ().GetComponent<MainScene>().CHARACTER_INFO_NAME;
								
								characterTotalLength = CHARACTER_INFO_NAME.GetLength(0);
								
								parentTrf = contentPanel.FindChild ("blank").transform;
								// Shifting the parent left by characterIndex slot widths centers
								// that slot. Index 3 gives x = -6, and Update reads 3 back from
								// it.
								parentTrf.localPosition = new Vector3 (-characterIndex * charGabDis,0f,0f);
								
								CreateList ();
				}
				
				void CreateList ()
				{
								// The dictionary must be loaded before the loop, because
								// DSPCharacterSet looks up each character's purchase flag.
								initCharacters ();
								
								// The list x runs from rightLimit up to leftLimit, which keeps its
								// default of 0. With 11 characters, rightLimit is -20, the x that
								// centers the last slot.
								rightLimit = -(characterTotalLength-1) * charGabDis;
								
								for(int i=0; i<characterTotalLength; i++)
								{
												GameObject go = new GameObject("p"+i);
												// Set before parenting, so this is taken as a world
												// position. The depth branch below overwrites the
												// local position.
												go.transform.localPosition = new Vector3(centerXPos + (i*charGabDis),centerYPos,3f);
												go.transform.parent = parentTrf;

												GameObject child = Instantiate(CharacterSkinSets.CHARACTER_MODEL_PREFAB);

												child.transform.name = "child";
												child.transform.parent = go.transform;
												child.transform.localPosition = new Vector3 (0f, 0f, 0f);
												child.transform.localRotation = new Quaternion (0, 180f, 0f, 0);
												child.transform.localScale = new Vector3(1f, 1f, 1f);
												// Every model starts walking, and Update switches
												// the centered one to another animation once
												// scrolling settles.
												child.GetComponent<Animator>().Play ("Walk");
												
												DSPCharacterSet (i, go.transform);
												
												// Depth depends on distance from the selection: z is
												// 4 for the chosen slot, 5.5 for its neighbors, 7
												// two slots away and 7.5 beyond that.
												if(i == characterIndex)
												{
																parentTrf.FindChild ("p"+i).transform.localPosition = new Vector3 (i*charGabDis,0f,4f);
												}
												else if(i==characterIndex - 1 || i==characterIndex + 1)
												{
																parentTrf.FindChild ("p" + i).transform.localPosition = new Vector3 (i * charGabDis, 0f, 5.5f);
												}
												else if(i==characterIndex - 2 || i==characterIndex + 2)
												{
																parentTrf.FindChild ("p" + i).transform.localPosition = new Vector3 (i * charGabDis, 0f, 7f);
												}
												else
												{
																parentTrf.FindChild ("p" + i).transform.localPosition = new Vector3 (i*charGabDis,0f,7.5f);
												}
								}
								
								contentPanel.transform.localPosition = new Vector3(0f, -0.85f, 0);

								// Arms the push-back animation for the next idle frame of Update.
								isOutAnimate = true;
				}

				void initCharacters()
				{
								// If nothing is saved under the tag, the dictionary keeps its
								// previous value, which is null on first use.
								if (esm.checkMyStuffExist (esm.MY_CHARACTERS_INFOMATION))
								{
												characterInfoDictionary = esm.getMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION);
								}
								
								// Resets the select button to its image state. Update switches to
								// the price text whenever a slot without isPurchase is centered.
								selectButtonText.gameObject.SetActive (false);
								selectButtonImage.gameObject.SetActive (true);
				}
				
				/// <summary>
				/// fCnt is how many steps half a slot is divided into for the depth blending in
				/// Update.
				/// </summary>
				int fCnt = 50;
				float rCnt = 2f;
				
				/// <summary>
				/// Lays out every slot at its resting depth around characterIndex, with z 6 for
				/// neighbors, and re-arms the push-back animation. It is called whenever scrolling
				/// stops at a limit or on a slot.
				/// </summary>
				void stoppedListMoving ()
				{
								for(int i=0; i<characterTotalLength; i++)
								{
												Transform trf = parentTrf.FindChild ("p"+i).transform;
												
												trf.localRotation = new Quaternion (0, 0, 0, 0);

												if(i == characterIndex)
												{
																trf.localPosition = new Vector3 (i*charGabDis,0f,4f);
												}
												else if(i==characterIndex - 1 || i==characterIndex + 1)
												{
																trf.localPosition = new Vector3 (i*charGabDis,0f,6f);
												}
												else
												{
																trf.localPosition = new Vector3 (i*charGabDis,0f,7.5f);
												}
								}

								
								isOutAnimate = true;
				}

				/// <summary>
				/// isInAnimate runs after a press and lowers the other slots' z. isOutAnimate runs
				/// once motion stops and raises it again.
				/// </summary>
				bool isOutAnimate, isInAnimate;

				
				/// <summary>
				/// isDown means the pointer is held, isDrag means the list moved during this press,
				/// and isFlick means the list is easing toward goalPosX.
				/// </summary>
				bool isDown, isDrag, isFlick;
				
				Transform parentTrf;
				
				float leftLimit,rightLimit;
				
				float startMPosX, currentMPosX;
				
				/// <summary>
				/// firstPosX is the list x at the press. prevPosX is the list x before the latest
				/// drag move and is used to estimate release speed.
				/// </summary>
				float firstPosX, prevPosX;
				
				/// <summary>
				/// Drag history indexed by tCnt. Entry 0 is the list x at the press, and each later
				/// entry is the x before a drag move, so one press can record at most 9999 moves.
				/// </summary>
				float[] targetPosX = new float[10000];
				
				/// <summary>
				/// goalPosX is the slot-aligned x a flick eases toward, and posGabDis is the signed
				/// gap to it.
				/// </summary>
				float posGabDis, goalPosX;
				
				int tCnt;
				
				// Update is called once per frame
				void Update ()
				{
								// Selected slot from scroll position. For example, x = -5.2 gives
								// -(-2.6) rounded, which is 3. The name is read at that index kept
								// within the list, as characterIndex is clamped further down.
								characterIndex = -Mathf.RoundToInt(parentTrf.localPosition.x/charGabDis);
								
								
								string[] charInfoSplit = CHARACTER_INFO_NAME[Mathf.Clamp(characterIndex, 0, characterTotalLength-1),0].Split(new string[] {"_"}, System.StringSplitOptions.RemoveEmptyEntries);
								
								if(charInfoSplit.Length == 1)
								{
												charInfoText.text = charInfoSplit[0];
								}
								else if(charInfoSplit.Length == 2)
								{
												charInfoText.text = charInfoSplit[0] +" "+ charInfoSplit[1];
								}
								// Clamping happens after the label, which clamps its own index.
								// The later dictionary and slot lookups rely on this range.
								if(characterIndex < 0)
								{
												characterIndex = 0;
								}
								else if(characterIndex > (characterTotalLength-1))
								{
												characterIndex = characterTotalLength-1;
								}

								
								///// flick /////
								if(isFlick)
								{
												// A flick that passes either limit is snapped to
												// that limit and ends.
												if(parentTrf.localPosition.x > leftLimit)
												{
																isFlick = false;
																
																parentTrf.localPosition =  new Vector3(leftLimit,0f,0f);
																
																stoppedListMoving();
												}
												else if(parentTrf.localPosition.x < rightLimit)
												{
																isFlick = false;
																
																parentTrf.localPosition = new Vector3(rightLimit,0f,0f);
																
																stoppedListMoving();
												}
												else if(parentTrf.localPosition.x < goalPosX + 0.1f && parentTrf.localPosition.x > goalPosX - 0.1f)
												{
																isFlick = false;
																
																parentTrf.localPosition = new Vector3(goalPosX,0f,0f);
																
																stoppedListMoving();
												}
												else if(parentTrf.localPosition.x > goalPosX - 0.1f && parentTrf.localPosition.x < goalPosX + 0.1f)
												{
																isFlick = false;
																
																parentTrf.localPosition =  new Vector3(goalPosX,0f,0f);

																stoppedListMoving();
												}
												else
												{
																// Each second the list moves eight times the
																// remaining gap, so it slows as the goal nears. With
																// the list at -2 and the goal at -4, the gap is -2
																// and this frame moves -16 * deltaTime.
																posGabDis = -(parentTrf.localPosition.x - goalPosX);
												
																parentTrf.Translate (new Vector3(posGabDis*8f, 0f, 0f) *Time.deltaTime);
												}
								}
								
								
								if(Input.GetMouseButtonDown(0))
								{
												// Presses in the bottom 150 pixels of the screen are
												// ignored and start no drag.
												if(Input.mousePosition.y < 150f)
												{
																return;
												}
												
												// A press starts the push-in animation and cancels
												// any flick in progress, so the list halts where it
												// is.
												isInAnimate = true;
												isOutAnimate = false;
												
												isFlick = false;
									
												isDown = true;
												
												
												startMPosX = currentMPosX = Input.mousePosition.x;
												
												
												firstPosX = prevPosX = parentTrf.localPosition.x;
									
												tCnt = 0;
												targetPosX[tCnt] = firstPosX;
									
								}
								
								
								if(isDown)
								{
												currentMPosX = Input.mousePosition.x;
									
												
												// A release is taken either from the up event or
												// from the button no longer being held.
												if(Input.GetMouseButtonUp (0) || !Input.GetMouseButton(0))
												{
																isDown = false;
																isDrag = false;
									
																
																// tCnt above 0 means at least one drag step was
																// recorded during this press; otherwise the press
																// was a tap.
																if(tCnt > 0)
																{
																				// Equal values mean the last recorded step left the
																				// list where it was, so the step before it,
																				// targetPosX[tCnt - 1], is used to measure speed
																				// instead.
																				if(prevPosX == parentTrf.localPosition.x)
																				{
																								if(parentTrf.localPosition.x >= leftLimit)
																								{
																												parentTrf.localPosition =  new Vector3(leftLimit,0f,0f);
																												
																												stoppedListMoving();
																								}
																								else if(parentTrf.localPosition.x <= rightLimit)
																								{
																												parentTrf.localPosition =  new Vector3(rightLimit,0f,0f);
																												
																												stoppedListMoving();
																								}
																								else
																								{
																												isFlick = true;
																								
																												prevPosX = targetPosX[tCnt - 1];
																												
																												// Projects ten times the last movement ahead and
																												// rounds to a slot. At x -3 after a step from -2.8,
																												// calcPosX is -5, and -5 / 2 = -2.5, which
																												// Convert.ToInt32 rounds to the even -2, so goalPosX
																												// is -4.
																												float calcPosX = parentTrf.localPosition.x + (parentTrf.localPosition.x - prevPosX)*10f;
																								
																												int a = System.Convert.ToInt32(calcPosX / charGabDis);
																												
																												goalPosX = a * charGabDis;
																												posGabDis = parentTrf.localPosition.x - goalPosX;
																												
																												// The goal is clamped into the scroll range, so the
																												// flick ends on an existing slot.
																												if(goalPosX >= leftLimit)
																												{
																																goalPosX = leftLimit;
																												}
																												else if(goalPosX <= rightLimit)
																												{
																																goalPosX = rightLimit;
																												}
																								}
																				}
																				else if(parentTrf.localPosition.x >= leftLimit)
																				{
																								parentTrf.localPosition =  new Vector3(leftLimit,0f,0f);
																								
																								stoppedListMoving();
																				}
																				else if(parentTrf.localPosition.x <= rightLimit)
																				{
																								parentTrf.localPosition =  new Vector3(rightLimit,0f,0f);
																								
																								stoppedListMoving();
																				}
																				else
																				{
																								isFlick = true;
											
																								if(parentTrf.localPosition.x == prevPosX)
																								{
																												if(Input.mousePosition.x < centerXPos)
																												{
																																prevPosX = parentTrf.localPosition.x + Random.Range(1,5);
																												}
																												else if(Input.mousePosition.x > centerXPos)
																												{
																																prevPosX = parentTrf.localPosition.x - Random.Range(1,5);
																												}
																								}
																								
																								
																								float calcPosX = parentTrf.localPosition.x + (parentTrf.localPosition.x - prevPosX)*10f;
																				
																								int a = System.Convert.ToInt32(calcPosX/ charGabDis);
																								
																								goalPosX = a* charGabDis;
																								

																								posGabDis = parentTrf.localPosition.x - goalPosX;
																								
																								if(goalPosX >= leftLimit)
																								{
																												goalPosX = leftLimit;
																								}
																								else if(goalPosX <= rightLimit)
																								{
																												goalPosX = rightLimit;
																								}
																				}
																}
																else if(parentTrf.localPosition.x == Mathf.RoundToInt (parentTrf.localPosition.x/charGabDis)*charGabDis)
																{
																				stoppedListMoving();
																}
																else
																{
																				isFlick = true;
																				
																				// A tap between slots eases to the nearest one. At x
																				// -3.1, -1.55 rounds to -2, so the goal is -4.
																				goalPosX = Mathf.RoundToInt (parentTrf.localPosition.x/charGabDis)*charGabDis;
																				posGabDis = parentTrf.localPosition.x - goalPosX;
																}
												}
												else
												{
																// Every 100 pixels of pointer travel move the list
																// one unit, which is half a slot. Dragging 250
																// pixels left from x 0 gives -2.5.
																float calcPosX = (currentMPosX - startMPosX) / 100f;
												
																// A move is recorded only when the target differs
																// from prevPosX, so the history stops growing one
																// frame after the pointer stops.
																if(prevPosX != firstPosX + calcPosX)
																{
																				isDrag = true;
													
																				tCnt += 1;
																				targetPosX[tCnt] = parentTrf.localPosition.x;
													
																				prevPosX = targetPosX[tCnt];
													
																				parentTrf.localPosition = new Vector3(firstPosX + calcPosX,0f, 0f);
													
																				// Dragging past a limit pins the list there while
																				// the button stays down.
																				if(parentTrf.localPosition.x >= leftLimit)
																				{
																								parentTrf.localPosition = new Vector3(leftLimit,0f,0f);

																								stoppedListMoving();
																				}
																				else if(parentTrf.localPosition.x <= rightLimit)
																				{
																								parentTrf.localPosition = new Vector3(rightLimit,0f,0f);
																								
																								stoppedListMoving();
																				}
	 										
																}
												}
									
								}

								// This is the idle branch, with no press, drag, flick or push-in
								// running. It plays the push-back once after motion ends.
								if(!isInAnimate && !isDown && !isDrag && !isFlick)
								{
												if(isOutAnimate)
												{
																for(int i=0; i<characterTotalLength; i++)
																{
																				if(i != characterIndex)
																				{
																								// Each other slot moves 2 units per second along its
																								// local z. The animation is counted in frames, so at
																								// 60 fps its eight frames cover about 0.27 units.
																								parentTrf.FindChild ("p"+i).transform.Translate (new Vector3 (0f, 0f, 2f) *Time.deltaTime);
																				}
																}

																aniCnt++;

																if(aniCnt == 8)
																{
																				aniCnt = 0;

																				isOutAnimate = false;
																				
																				// After eight frames, the centered model plays a
																				// random idle if its isPurchase is set and Walk
																				// otherwise.
																				if(characterInfoDictionary[CHARACTER_INFO_NAME[characterIndex,0]].isPurchase)
																				{
																								parentTrf.FindChild ("p"+characterIndex).transform.FindChild ("child").GetComponent<Animator>().Play (CHARACTER_ANIMATION_INFO[Random.Range(0,11)]);
																				}
																				else
																				{
																								parentTrf.FindChild ("p"+characterIndex).transform.FindChild ("child").GetComponent<Animator>().Play ("Walk");
																				}
																}
												}
								}
								else if(isInAnimate)
								{
												for(int i=0; i<characterTotalLength; i++)
												{
																if(i != characterIndex)
																{
																				parentTrf.FindChild ("p"+i).transform.Translate (new Vector3 (0f,0f,-2f) *Time.deltaTime);
																}
												}
												
												aniCnt++;

												parentTrf.FindChild ("p" + characterIndex).transform.localRotation = new Quaternion (0, 0, 0, 0);
												parentTrf.FindChild ("p" + characterIndex).transform.FindChild ("child").GetComponent<Animator>().Play ("Walk");
												
												
												if(aniCnt == 8)
												{
																aniCnt = 0;

																isInAnimate = false;
												
																// Ends by returning the selected slot to depth 4 and
																// resetting its model's local transform.
																parentTrf.FindChild ("p" + characterIndex).transform.localPosition = new Vector3 (characterIndex * charGabDis, 0f, 4f);

																parentTrf.FindChild ("p" + characterIndex).transform.FindChild ("child").transform.localPosition = new Vector3 (0f, 0f, 0f);
																parentTrf.FindChild ("p" + characterIndex).transform.FindChild ("child").transform.localRotation = new Quaternion (0, 180f, 0f, 0);

												}
								}
								else
								{
												// Characters with isPurchase show the select image.
												// The others show the store price for their name
												// from OpenIABManager.
												if(characterInfoDictionary[CHARACTER_INFO_NAME[characterIndex,0]].isPurchase)
												{
																selectButtonText.gameObject.SetActive (false);
																selectButtonImage.gameObject.SetActive (true);
												}
												else
												{
																selectButtonText.gameObject.SetActive (true);
																selectButtonImage.gameObject.SetActive (false);
																
																selectButtonText.text = openInAppManager.getStoreCharacterProductPrice(CHARACTER_INFO_NAME[characterIndex,0]);
												}

												// The blend covers half a slot on each side of the
												// selected one: this branch handles scrolling toward
												// the next index, and the one below handles
												// scrolling toward the previous index.
												if(Mathf.Abs(parentTrf.localPosition.x) < characterIndex * charGabDis + (charGabDis/2))
												{
																if(Mathf.Abs(parentTrf.localPosition.x) > characterIndex * charGabDis)
																{
																				// midDistance is the gap to the halfway point
																				// between the selected slot and the next one. It is
																				// near 1 at the slot and near 0 at halfway.
																				float midDistance = Mathf.Abs(Mathf.Abs(parentTrf.localPosition.x) - (characterIndex * charGabDis + (charGabDis/2)));
																				
																				float f = 0f;
																				
																				for(int i=0; i<fCnt; i++)
																				{
																								// f is the 1-based step that midDistance falls in.
																								// For example, midDistance = 0.35 gives f = 18.
																								if(midDistance >= i * (charGabDis/2) / fCnt && midDistance < (i+1) * (charGabDis/2) / fCnt)
																								{
																												f = i+1;
																												break;
																								}
																				}
																				
																				for(int i=0; i<characterTotalLength; i++)
																				{
																								Transform trf = parentTrf.FindChild ("p"+i).transform;

																								trf.localRotation = new Quaternion (0, 0, 0, 0);

																								if(i == characterIndex)
																								{
																												// As f runs from 1 to 50, the selected model goes
																												// from z 4.98 to 4 and the next slot's model from
																												// 5.02 to 6, so the two swap depth as the scroll
																												// crosses between them.
																												trf.localPosition = new Vector3 (i*charGabDis, 0f, 4f + ((fCnt - f)/fCnt));
																								}
																								else if(i==characterIndex-1)
																								{
																												trf.localPosition = new Vector3 (i*charGabDis, 0f, 6f + ((fCnt - f)/fCnt));
																								}
																								else if(i==characterIndex+1)
																								{
																												trf.localPosition = new Vector3 (i*charGabDis, 0f, 5f + (f/fCnt));
																								}
																								else if(i==characterIndex+2)
																								{
																												// The slot two ahead eases from 7 toward 7.5 and is
																												// capped there, matching all farther slots.
																												trf.localPosition = new Vector3 (i*charGabDis, 0f, 7f + (f/fCnt));
																												
																												if(trf.localPosition.z >= 7.5f)
																												{
																																trf.localPosition = new Vector3 (i*charGabDis, 0f, 7.5f);
																												}
																								
																								}
																								else
																								{
																												trf.localPosition = new Vector3 (i*charGabDis,0f,7.5f);
																								}
																				}
																}
																else if(Mathf.Abs(parentTrf.localPosition.x) > characterIndex * charGabDis - (charGabDis/2))
																{
																				if(Mathf.Abs(parentTrf.localPosition.x) < characterIndex * charGabDis)
																				{
																								// The same blend mirrored: midDistance is the gap to
																								// the halfway point toward the previous slot.
																								float midDistance = Mathf.Abs(Mathf.Abs(parentTrf.localPosition.x) - (characterIndex * charGabDis - (charGabDis/2)));
																				
																								float f = 0;
																								
																								for(int i=0; i<fCnt; i++)	
																								{
																												if(midDistance >= i * (charGabDis/2) / fCnt && midDistance < (i+1) * (charGabDis/2) / fCnt)
																												{
																																f = i+1;
																																break;
																												}
																								}
																								
																								for(int i=0; i<characterTotalLength; i++)
																								{
																												Transform trf = parentTrf.FindChild ("p"+i).transform;

																												if(i == characterIndex)
																												{
																																trf.localPosition = new Vector3 (i*charGabDis, 0f, 4f + ((fCnt - f)/fCnt));
																												}
																												else if(i == characterIndex-1)
																												{
																																// In the mirror, as f rises, the previous slot goes
																																// from 5.02 to 6 and the next slot from 6.98 to 6.
																																trf.localPosition = new Vector3 (i*charGabDis, 0f, 5f + (f/fCnt));
																												}
																												else if(i == characterIndex-2)
																												{
																																trf.localPosition = new Vector3 (i*charGabDis, 0f, 7f + (f/fCnt));
																												
																																if(trf.localPosition.z >= 7.5f)
																																{
																																				trf.localPosition = new Vector3 (i*charGabDis, 0f, 7.5f);
																																}
																												}
																												else if(i == characterIndex+1)
																												{
																																trf.localPosition = new Vector3(i*charGabDis, 0f, 7f - (f/fCnt));
																												}
																												else
																												{
																																trf.localPosition = new Vector3 (i*charGabDis,0f,7.5f);
																												}
																								}
																				}
																}
												}
								}
				}

				/// <summary>
				/// Textures every skinned mesh under a slot, using the normal skin if that
				/// character's isPurchase is set and the dark skin otherwise. Both
				/// CharacterSkinSets arrays are read by slot index, so they need one entry per
				/// character, in the order of CHARACTER_INFO_NAME.
				/// </summary>
				void DSPCharacterSet(int num, Transform trf)
				{
								SkinnedMeshRenderer[] SkinnedMeshRenderers = trf.GetComponentsInChildren<SkinnedMeshRenderer> ();
								
								foreach(SkinnedMeshRenderer s in SkinnedMeshRenderers)
								{
												if (characterInfoDictionary[CHARACTER_INFO_NAME[num,0]].isPurchase)
												{
																s.material.SetTexture ("_MainTex", CharacterSkinSets.CHARACTER_SKIN_TEXTURE[num]);
												}
												else
												{
																s.material.SetTexture ("_MainTex", CharacterSkinSets.CHARACTER_DARK_SKIN_TEXTURE[num]);
												}
								}
				}

				/// <summary>
				/// Saves the purchase flag for the centered character first, then reloads the
				/// dictionary so the retexture and animation below see isPurchase set.
				/// </summary>
				public void listRefresh()
				{
								setCharacterData ();
								
								SoundManager.instance.SpinEndEffectSoundPlay ();

								// The glitter particle is spawned under this object at z 3 and
								// started at once.
								GameObject go = Instantiate (Resources.Load ("Prefabs/glitter2")) as GameObject;
								
								go.transform.parent = this.gameObject.transform;
								
								go.transform.localPosition = new Vector3 (0f, 0f, 3f);
								
								go.GetComponent<ParticleSystem> ().Play ();

								// Reloading after setCharacterData brings the dictionary in line
								// with what was just saved before the slot is retextured.
								initCharacters ();
								
								DSPCharacterSet (characterIndex, parentTrf.FindChild ("p"+characterIndex).transform);
								
								if(characterInfoDictionary[CHARACTER_INFO_NAME[characterIndex,0]].isPurchase)
								{
												parentTrf.FindChild ("p"+characterIndex).transform.FindChild ("child").GetComponent<Animator>().Play (CHARACTER_ANIMATION_INFO[Random.Range(0,11)]);
								}
								else
								{
												parentTrf.FindChild ("p"+characterIndex).transform.FindChild ("child").GetComponent<Animator>().Play("Walk");
								}
				}

				/// <summary>
				/// Builds a new CharacterInfoClass for the centered name, copies id and price from
				/// the saved entry, sets isPurchase, stores it, saves, and then runs the
				/// collect-character achievement check. The save tag must exist, because id and
				/// price are read from it unconditionally.
				/// </summary>
				void setCharacterData()
				{
								if (esm.checkMyStuffExist (esm.MY_CHARACTERS_INFOMATION))
								{
												characterInfoDictionary = esm.getMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION);
								}
								
								CharacterInfoClass characterInfo = new CharacterInfoClass ();

								characterInfo.name = CHARACTER_INFO_NAME [characterIndex, 0];
								
								// Each of these lines loads the saved dictionary again and reads
								// the entry for the same name.
								characterInfo.id = esm.getMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION) [CHARACTER_INFO_NAME [characterIndex, 0]].id;
								
								characterInfo.price = esm.getMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION) [CHARACTER_INFO_NAME [characterIndex, 0]].price;
								
								characterInfo.isPurchase = true;
								
								characterInfoDictionary [CHARACTER_INFO_NAME [characterIndex, 0]] = characterInfo;
								
								esm.saveMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION, characterInfoDictionary);
								
								dataSet.checkAchievementCollectCharacter();
				}
}
