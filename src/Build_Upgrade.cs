/*
 * Switches a building between two child objects, notGol with the mesh for the model's current
 * Level and Gol with the mesh for Level + 1, and cross-fades between them through the _Alpha value
 * of normalMaterial. Upgrade_and_InitWorkers and setLevel read the state and Level of the
 * AbstractEconomicsObjectController on the parent, pick meshes through SetNeededMesh and set
 * moreTransparent and needChange. Update then moves alpha by 0.5 per second until it reaches 0 or
 * 1, and clears needChange. Awake picks normalShader and alphaShader, which are swapped onto the
 * material around each fade, and the parent's HighlightableObject is toggled after the shown
 * objects change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Build_Upgrade : MonoBehaviour {

	/// <summary>
	/// Current fade value written to _Alpha. Start sets it to 1 and Update clamps it to the range 0
	/// to 1.
	/// </summary>
	float alpha;

	public bool isBlinking; 
	public GameObject bldEffect;
	public int levelBuilding;
	public GameObject Gol;
	public GameObject notGol;
	public float deley = 0.5f;

	/// <summary>
	/// Controller from the parent object. OnApplicationPause fills it lazily, while
	/// setStateFromFlyTo and SetLevelWithDeley fetch it again on each call.
	/// </summary>
	AbstractEconomicsObjectController model;

	HighlightableObject highlightOnObject;

	public Material normalMaterial;
	/// <summary>
	/// Direction of the fade run by Update: true lowers alpha toward 0 and false raises it toward
	/// 1.
	/// </summary>
	bool moreTransparent;
	/// <summary>
	/// Starts a fade when set; Update clears it once alpha reaches its end value.
	/// </summary>
	bool needChange;
	public bool reflection;

	Shader normalShader;
	Shader alphaShader;

	//ресурсы должны быть в формате Models/Buildings/[FolderName]/[ModelName][LevelOfModel] (Mesh)
	public string FolderName;
	public string ModelName;
	public List<Mesh> meshForLevels;

	void Awake() {
		// The reflection flag chooses which pair of shaders is used; Shader.Find returns null for
		// a name it cannot find.
		if(reflection) {
			normalShader = Shader.Find("Universe/BumpedSelf-illuminatedSpecular-Reflection");
			alphaShader = Shader.Find("Universe/Bumped-illuminatedSpecular-Reflection-Alpha");
		}
		else {
			normalShader = Shader.Find("Universe/BumpedSelf-illuminatedSpecular");
			alphaShader = Shader.Find("Universe/BumpedSelf-illuminatedSpecular Alpha");
		}

	}

	/// <summary>
	/// Puts the opaque shader back on normalMaterial, so disabling mid-fade does not leave it on
	/// the alpha shader.
	/// </summary>
	void OnDisable() {
		if(normalMaterial != null) {
			normalMaterial.shader = normalShader;
		}
		else {
			if(Debug.isDebugBuild) {
				Debug.LogError("Change material Fail (set material in script)!!!11!!11");
			}
		}
	}
	
	/// <summary>
	/// On pause or resume the opaque shader is restored only while the model is in State.NORMAL, so
	/// an upgrading building keeps its alpha shader.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(model == null) {
			model = gameObject.transform.parent.GetComponent<AbstractEconomicsObjectController> ();
		}
		if(model != null) {
			if(normalMaterial != null) {
				if(model.Model.state == State.NORMAL) {
					normalMaterial.shader = normalShader;
				}
			}
		}
	}

	void Start() {
		 alpha = 1;

		highlightOnObject = transform.parent.GetComponent<HighlightableObject> ();
	}

	void Update () {
		if(normalMaterial != null) {
			if(needChange) {
				if(moreTransparent) {
					// The fade-out waits while notGol has an Animation that is still playing, so a
					// queued Close clip finishes before the fade begins.
					if((notGol.GetComponent<Animation>() == null) || (notGol.GetComponent<Animation>() != null && !notGol.GetComponent<Animation>().isPlaying)) {
						if(!Gol.activeSelf) {
							Gol.SetActive(true);
						}

						// At 0.5 per second a full fade from 1 to 0 takes about two seconds;
						// Clamp01 lets the exact check against 0 below succeed.
						alpha -= Time.deltaTime * 0.5f;
						alpha = Mathf.Clamp01(alpha);
						normalMaterial.SetFloat("_Alpha", alpha);

						// Once fully transparent, notGol is hidden so only Gol stays visible, and
						// the fade stops.
						if(alpha == 0) {
							notGol.SetActive(false);
							needChange = false;
							reEnabledHighlight();
						}
					}
				}
				else {
					// The fade-in mirrors the fade-out and reaches 1 from 0 after about two
					// seconds.
					alpha += Time.deltaTime * 0.5f;
					alpha = Mathf.Clamp01(alpha);
					normalMaterial.SetFloat("_Alpha", alpha);
					
					// At full opacity Gol is hidden, Open plays forward at speed 1 (it may have
					// been held at speed 0 by Upgrade_and_InitWorkers_Cor), and the opaque shader
					// returns.
					if(alpha == 1) {
						Gol.SetActive(false);
						if(notGol.GetComponent<Animation>()) {
							notGol.GetComponent<Animation>().Play("Open");
							notGol.GetComponent<Animation>()["Open"].speed = 1;
						}

						normalMaterial.shader = normalShader;
						needChange = false;

						reEnabledHighlight();
					}
				}
			}
		}
	}
	//анимация нужна для открытия шлюзов
	public void Upgrade_and_InitWorkers(AbstractEconomicsObjectController controll, float time, float left) {
		StartCoroutine(Upgrade_and_InitWorkers_Cor(controll));
	}

	IEnumerator Upgrade_and_InitWorkers_Cor(AbstractEconomicsObjectController controll) {
		// notGol gets the current level's mesh, the material switches to the alpha shader, and
		// Update is told to fade out.
		notGol.SetActive(true);
		SetNeededMesh(notGol, controll.Model, false);
		if(normalMaterial != null) {
			normalMaterial.shader = alphaShader;
		}
		moreTransparent = true;
		needChange = true;
		// Above level 0, Gol gets the next level's mesh and Close is queued, and Update waits for
		// that clip before fading.
		if(controll.Model.Level > 0) {
			SetNeededMesh(Gol, controll.Model, true);
			if(notGol.GetComponent<Animation>()) {
				notGol.GetComponent<Animation>().PlayQueued("Close");
			}
		}
		else {
			// At level 0 alpha is set to 0 at once, and the Open clip is held on its first frame
			// (enabled, weight 1, time 0, speed 0) until the fade-in in Update sets its speed to
			// 1.
			alpha = 0;
			if(normalMaterial != null) {
				normalMaterial.SetFloat("_Alpha", alpha);
			}
			if(notGol.GetComponent<Animation>()) {
				notGol.GetComponent<Animation>()["Open"].enabled = true;
				notGol.GetComponent<Animation>()["Open"].weight = 1;
				notGol.GetComponent<Animation>()["Open"].time = 0;
				notGol.GetComponent<Animation>()["Open"].speed = 0;
			}
		}

		// Workers are created only when the controller has none yet, so repeated upgrades do not
		// duplicate them.
		if(controll.workersEffect == null) {
			controll.InstantiateWorkers();
		}
		reEnabledHighlight();

		// Everything above runs at the moment of the call; this single yield only ends the
		// coroutine after the frame.
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// The parameter notGol hides the field of the same name. gologram true picks model.Level + 1
	/// and false picks model.Level, so Level 2 gives 3 for Gol. With FolderName set the mesh is
	/// loaded from Resources, otherwise it is taken from meshForLevels.
	/// </summary>
	void SetNeededMesh(GameObject notGol, AbstractEconomicsObjectModel model, bool gologram) {
		if (model != null) {
			int levelOfModel = 0;
			if(gologram) {
				levelOfModel = model.Level + 1;
			}
			else {
				levelOfModel = model.Level;
			}

			if(!string.IsNullOrEmpty(FolderName)) {
				// With FolderName F, ModelName M and level 3 the path is Models/Buildings/F/M3; if
				// no such asset exists, Resources.Load returns null and null is assigned.
				Mesh meshGologram = (Mesh) Resources.Load("Models/Buildings/" + FolderName + "/" + ModelName + levelOfModel, typeof(Mesh));
				notGol.GetComponent<MeshFilter>().mesh = meshGologram;
				// The collider mesh is kept equal to the shown mesh, so the collision shape
				// matches what is drawn.
				if(notGol.GetComponent<MeshCollider>() != null) {
					notGol.GetComponent<MeshCollider>().sharedMesh = meshGologram;
				}

				// Research labs and portal stations also get their ring mesh or particle level set
				// to the chosen level; the exact type check does not match subclasses.
				if(model.GetType().Equals(typeof(ResearchLabModel))) {
					model.controll.GetComponent<ResearchEffect>().SetRingMesh(levelOfModel, gologram);
				}
				if(model.GetType().Equals(typeof(PortalStationModel))) {
					model.controll.GetComponent<TeleportEffect>().SetParticlesLevel(levelOfModel);
				}
			}
			else {
				if(meshForLevels != null) {
					if(meshForLevels.Count > 0) {
						// The list is used only when Count + 1 >= Level, and the level is then
						// clamped to the last index. For example, 3 meshes with Level 4 and
						// gologram true pass (4 >= 4) and level 5 clamps to index 2, while Level 5
						// changes nothing.
						if(meshForLevels.Count + 1 >= model.Level) {
							levelOfModel = Mathf.Clamp(levelOfModel, 0, meshForLevels.Count - 1);

							if(model.GetType().Equals(typeof(ResearchLabModel))) {
								model.controll.GetComponent<ResearchEffect>().SetRingMesh(levelOfModel, gologram);
							}
							if(model.GetType().Equals(typeof(PortalStationModel))) {
								model.controll.GetComponent<TeleportEffect>().SetParticlesLevel(levelOfModel);
							}

							notGol.GetComponent<MeshFilter>().mesh = meshForLevels[levelOfModel];
							if(notGol.GetComponent<MeshCollider>() != null) {
								notGol.GetComponent<MeshCollider>().sharedMesh = meshForLevels[levelOfModel];
							}
						}
					}
				}
			}
		}
	}

	public void finish () {
	}

	public void cancel () {
	}

	/// <summary>
	/// Sets visibility at once, with no fade. The passed level only decides which object shows,
	/// while the meshes come from model.Model.Level; states other than NORMAL and UPGRADING only
	/// refresh the highlight.
	/// </summary>
	public void setStateFromFlyTo (int level) {
		model = gameObject.transform.parent.GetComponent<AbstractEconomicsObjectController> ();
		levelBuilding = level;
		if(model != null) {
			if(model.Model != null) {
				if(model.Model.state == State.NORMAL) {
					if (levelBuilding > 0) {
						notGol.SetActive(true);
						SetNeededMesh(notGol, model.Model, false);
						Gol.SetActive(false);
					}
					else {
						Gol.SetActive(true);
						SetNeededMesh(Gol, model.Model, true);
						notGol.SetActive(false);
					}
					model.DestroyWorkers();
				}
				else if(model.Model.state == State.UPGRADING) {
					Gol.SetActive(true);
					SetNeededMesh(Gol, model.Model, true);
					notGol.SetActive(false);
				}

				reEnabledHighlight();
			}
		}
	}
	
	public void setLevel (int level) {
		StartCoroutine(SetLevelWithDeley(level));
	}

	IEnumerator SetLevelWithDeley(int level) {
		// With a material, a NORMAL building above level 0 keeps both objects active and fades in
		// from the current alpha, and Update then hides Gol.
		if(normalMaterial != null) {
			model = gameObject.transform.parent.GetComponent<AbstractEconomicsObjectController> ();
			levelBuilding = level;
			if(model != null) {
				if(model.Model != null) {
					if(model.Model.state == State.NORMAL) {
						if (levelBuilding > 0) {
							notGol.SetActive(true);
							SetNeededMesh(notGol, model.Model, false);
							Gol.SetActive(true);
							moreTransparent = false;
							needChange = true;
						}
						else {
							Gol.SetActive(true);
							SetNeededMesh(Gol, model.Model, true);
							notGol.SetActive(false);
						}
						model.DestroyWorkers();

					}
					else if(model.Model.state == State.UPGRADING) {
						// An upgrading building above level 0 gets the alpha shader and the same
						// fade-out as Upgrade_and_InitWorkers_Cor, without creating workers.
						normalMaterial.shader = alphaShader;
						if(levelBuilding > 0) {
							SetNeededMesh(Gol, model.Model, true);
							notGol.SetActive(true);
							SetNeededMesh(notGol, model.Model, false);
							moreTransparent = true;
							needChange = true;
							if(notGol.GetComponent<Animation>()) {
								notGol.GetComponent<Animation>().PlayQueued("Close");
							}
							if(Debug.isDebugBuild) {
								Debug.Log("searching missing Ark. state " + model.Model.state.ToString());
							}
							
						}
						else {
							Gol.SetActive(true);
							SetNeededMesh(Gol, model.Model, true);
							notGol.SetActive(false);
						}
					}

					reEnabledHighlight();
				}
			}
		}
		else {
			// Without a material there is nothing to fade, so the objects switch at once, as in
			// setStateFromFlyTo.
			model = gameObject.transform.parent.GetComponent<AbstractEconomicsObjectController> ();
			levelBuilding = level;
			if(model != null) {
				if(model.Model != null) {
					if(model.Model.state == State.NORMAL) {
						if (levelBuilding > 0) {
							notGol.SetActive(true);
							SetNeededMesh(notGol, model.Model, false);
							Gol.SetActive(false);
							if(Debug.isDebugBuild) {
								Debug.Log("searching missing Ark. state " + model.Model.state.ToString());
							}
						}
						else {
							Gol.SetActive(true);
							SetNeededMesh(Gol, model.Model, true);
							notGol.SetActive(false);
						}
						model.DestroyWorkers();
					}
					else if(model.Model.state == State.UPGRADING) {
						Gol.SetActive(true);
						SetNeededMesh(Gol, model.Model, true);
						notGol.SetActive(false);
						
					}

					reEnabledHighlight();
				}
			}
		}

		yield return new WaitForEndOfFrame();
	}

	public void Hide() {
		notGol.SetActive(false);
		Gol.SetActive(false);

		reEnabledHighlight();
	}

	/// <summary>
	/// Turns the parent's HighlightableObject off and on after the shown objects change; does
	/// nothing if Start found none on the parent.
	/// </summary>
	void reEnabledHighlight() {
		if(highlightOnObject) {
			highlightOnObject.enabled = false;
			highlightOnObject.enabled = true;
			
			if(isBlinking) {
				selectionController.blinking(highlightOnObject.gameObject);
			}
		}
	}
}
