/*
 * Runs a second camera that shows a hologram of the current star system and, in map mode, a
 * draggable 3D field of neighbouring constellations. The switchEffect coroutine swaps this camera
 * with the main one behind a background fade. Swert and toSystemSize flip the change flag. Update
 * pans or re-centres moveContainer while change is set. LateUpdate spins the sun and planet while
 * it is clear. Constellations come from ConstellationInfo or from server requests for the grid
 * cell the container is dragged to. Coroutines build each constellation's stars, labels and
 * template lines after staggered delays, checking generationStop so DeleteRelativeStars can stop
 * pending spawns.
 */
using pumpkin.text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Класс для вывода игры в режим звездных систем
/// </summary>
public class switchCameraForMap3D : MonoBehaviour {
    [HideInInspector]
    private GameObject cam;
    /// <summary>
    /// True while the constellation map is active. Update reads drag input only then, and
    /// LateUpdate spins the system only when it is false.
    /// </summary>
    public bool change = false;
    public GameObject containerForRelativeStars;
  
    public GameObject goloPref;
    private GameObject moveContainer;
    
    public GameObject sunPref;
    /// <summary>
    /// Adjacency matrices for constellations. Start replaces this list with
    /// TemplateContainer.templates, and both line drawing and star colouring index it by
    /// constellation number.
    /// </summary>
    public List<int[,]> templates;
    public Material LineMaterial;
    public LayerMask layerForRelativeStars;
    public Vector2 startPosition;
    private Vector3 startPositionOfContainer;
    public Color[] colors;
    /// <summary>
    /// Target local position for moveContainer while needCentredSelected is set. toSystemSize fills
    /// it in.
    /// </summary>
    private Vector3 newGlobalCenterCoord;
    private bool needCentredSelected;
    private GameObject planet;
    private GameObject sun;
    private GameObject particle;
	private GameObject flashGUI;
	
	public GameObject[] planets;
    public Material[] planetMaterials;
	public Object textPref;
    private GameObject planetMenuCamera;
    /// <summary>
    /// Cell index 0..8 of the chosen star in its constellation's 3x3 grid, where row = index / 3
    /// and column = index % 3. It stays -1 until a star is chosen, and GenerateRelativeStars turns
    /// -1 into 0.
    /// </summary>
    private int selectedStar = -1;
    private int selectedSozvezd = -1;
    /// <summary>
    /// Grid offsets already requested from the server. Each drag that ends in the same cell sends
    /// at most one request, until DeleteRelativeStars resets the list.
    /// </summary>
    private List<Vector2> listOfAskForLoadConstelletions;
    private int centerStarrandomSquarePosition;
    /// <summary>
    /// Jitter of the centre star inside its cell. It is subtracted from every position so that this
    /// star lands at the container origin.
    /// </summary>
    private Vector2 centerOffset;
    /// <summary>
    /// Grid coordinate of the centre constellation, with y negated so that larger server y values
    /// go down the screen.
    /// </summary>
    private Vector2 centerSozvezdCord;
    /// <summary>
    /// Constellation numbers already built. Overlapping neighbour responses would otherwise spawn
    /// the same constellation twice.
    /// </summary>
    private List<int> listOfGeneratedConstelletions;

    private Vector2 mousePos;
    private float mouseAngle;
    private Vector2 rotCenter;
    private Vector3 eulerRotate;
    private float angle;
    private switchEffect backgroundControll;
    private Vector2 offset;
	public float waitStars = 0.2f;
	public float waitForText = 0.2f;
	public float waitForLines = 0.05f;
	public float waitForConstellation = 0.3f;
	public float timeForStarEffect = 0.1f;
    /// <summary>
    /// Set by DeleteRelativeStars and cleared only in Swert. Running coroutines check it before
    /// each spawn so they add nothing to a cleared map.
    /// </summary>
    private bool generationStop=false;
    public GameObject ourPlanet;
    public GameObject selectedStarForTouch;

    void Start () {
        selectedStar = -1;
        listOfAskForLoadConstelletions = new List<Vector2>();
        listOfGeneratedConstelletions = new List<int>();
		flashGUI = GameObject.Find("FlashGUI");
		planetMenuCamera= GameObject.Find("PlanetMenu");
        
        templates = new List<int[,]>();

        // Overwrites the empty list just created. ChangeColor below needs these templates, so this
        // must run first.
        templates = TemplateContainer.templates;
        Debug.Log("FUUUU   - " + templates[0].GetValue(3, 0));
        backgroundControll = FindObjectOfType(typeof(switchEffect)) as switchEffect;
        
        goloPref = transform.FindChild("GoloPref").gameObject;
        planet = goloPref.transform.FindChild("planet").gameObject;
        sun = goloPref.transform.FindChild("SunPrefab - Mobile").gameObject;
        // This camera starts disabled so the main camera renders. The switchEffect coroutine later
        // swaps the two.
        GetComponent<Camera>().enabled=false;
        ChangeColor(goloPref,4, 4);
        cam = Camera.main.gameObject;
        particle = gameObject.transform.FindChild("Particles").gameObject;
		OffAllObject ();
	}

    private void OffAllObject() {
		flashGUI.SetActive(true);
		particle.SetActive(false);
        goloPref.SetActive(false);
    }
    private void QuickMenuOn(bool flag) {
        cam.GetComponentInChildren<QuickMenuHandlerScript>().switchToMap(flag);
    }

    private void OnAllObject() {
		flashGUI.SetActive(false);
		particle.SetActive(true);
        goloPref.SetActive(true);
    }
	
	void Update () {
		//Меняем позицию контейнера со звездами с программним ограничением
        if (needCentredSelected && moveContainer != null) {
            // Lerp with factor deltaTime*5 closes a fixed fraction of the gap each frame, so the
            // motion slows as it nears the target and needs the distance threshold below to
            // finish.
            moveContainer.transform.localPosition = Vector3.Lerp(moveContainer.transform.localPosition, newGlobalCenterCoord,Time.deltaTime*5);

            // Within 0.1 units the centring counts as done. ConstellationInfo then loads the
            // selected star and constellation, and the map stars are torn down.
            if (Vector3.Distance(moveContainer.transform.localPosition, newGlobalCenterCoord) < 0.1f) {
                needCentredSelected = false;
                ConstellationInfo constellationInfo = (FindObjectOfType(typeof(ConstellationInfo)) as ConstellationInfo);
                constellationInfo.LoadPlanetForMe(selectedStar,selectedSozvezd);
                constellationInfo.LoadConsteletionForMe(selectedSozvezd);
                DeleteRelativeStars();
            }
        } else if (change && moveContainer != null) {
            if (Input.GetMouseButtonDown(0)) {
                // Remembers the star under the press, so a release on the same collider can count
                // as a tap.
                Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                RaycastHit hitData;
                if (Physics.Raycast(ray, out hitData, 1000, layerForRelativeStars)) {
                    selectedStarForTouch = hitData.collider.gameObject;
                }
               
                startPosition = Input.mousePosition;
                startPositionOfContainer = moveContainer.transform.localPosition;
            }
            // startPosition is reset to zero on release, so a zero value means no drag is in
            // progress.
            if (Input.GetMouseButton(0)&&startPosition!=Vector2.zero) {
                Vector2 currend = startPosition - (Vector2)Input.mousePosition;
                // Screen drag maps to container movement: 25 units across the screen width and 20
                // up its height, and y also shifts z. Example: pressing at x=600 and moving to
                // x=500 on a 1000-pixel screen gives currend.x = 100, so the container moves 2.5
                // units left.
                moveContainer.transform.localPosition = startPositionOfContainer- new Vector3(currend.x*(25f/Screen.width),currend.y * (20f / Screen.height), currend.y*(20f/Screen.height)* (1 / Mathf.Tan(20f)));
            }
            if (Input.GetMouseButtonUp(0)) {
                Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                RaycastHit hitData;
                if (Physics.Raycast(ray, out hitData, 1000, layerForRelativeStars)) {
                    // A tap only counts if press and release hit the same star. That star's
                    // SunIdenteficator then starts the switch to the system view.
                    if (selectedStarForTouch != null && hitData.collider.gameObject == selectedStarForTouch) {
                        selectedStarForTouch.GetComponent<SunIdenteficator>().ToSystemSize();
                    } else {
                        selectedStarForTouch = hitData.collider.gameObject;
                    }
                }
                selectedStarForTouch = null;
                // Constellations are placed 27 units apart, so dividing by 27 and rounding gives
                // the grid offset of the cell now centred. x is negated because the content moves
                // opposite to the view. Example: localPosition.x = -40 gives round(1.48) = 1.
                int roundCoordX = Mathf.RoundToInt(-moveContainer.transform.localPosition.x / 27);
                int roundCoordY = Mathf.RoundToInt(moveContainer.transform.localPosition.y / 27);
                Vector2 suspectedNewConsteletions = new Vector2(roundCoordX, roundCoordY);
                if (!listOfAskForLoadConstelletions.Contains(suspectedNewConsteletions)) {
                    listOfAskForLoadConstelletions.Add(suspectedNewConsteletions);
                    // Only cells with non-negative absolute coordinates are requested. The offset
                    // stays in the asked list either way, so it is not checked again.
                    if (((int)centerSozvezdCord.x+roundCoordX)>=0&&((int)-centerSozvezdCord.y + roundCoordY) >= 0) {

                        StartCoroutine(LoadAndGenerateSomeNewStars((int)centerSozvezdCord.x + roundCoordX, (int)-centerSozvezdCord.y + roundCoordY));
                    }
                }
                startPositionOfContainer=moveContainer.transform.localPosition;
                startPosition = Vector2.zero;
            }
            // Scrolls the shared line texture, wrapping the offset into [0,1), so every
            // constellation line animates together.
            offset.x += Time.deltaTime * 0.5f;
            offset.x %= 1;
            
            LineMaterial.SetTextureOffset("_MainTex", offset);
        }
	}

    private void LateUpdate() {
        // System rotation works only while this camera is shown and map mode is off.
        if (GetComponent<Camera>().enabled && !change) {
            if (Input.GetMouseButton(0)) {
                if (Input.GetMouseButtonDown(0)) {
                    // On press, the sun's screen point becomes the pivot and the signed angle of
                    // the mouse from the +x axis is stored, with the sign taken from y.
                    rotCenter = GetComponent<Camera>().WorldToScreenPoint(sun.transform.position);
                    mousePos = (Vector2)Input.mousePosition - rotCenter;
                    mouseAngle = mousePos.y >= 0 ? Vector2.Angle(Vector2.right, mousePos) : -Vector2.Angle(Vector2.right, mousePos);
                }
                Vector2 rotMousePos = (Vector2)Input.mousePosition - rotCenter;
                float rotMouseAngle = rotMousePos.y >= 0 ? Vector2.Angle(Vector2.right, rotMousePos) : -Vector2.Angle(Vector2.right, rotMousePos);
                // DeltaAngle gives the shortest signed difference between the previous and current
                // mouse angle, so crossing the ±180° seam does not make a jump of about 360°.
                angle = Mathf.DeltaAngle(rotMouseAngle, mouseAngle);
                if (angle > 0.1) {
                    eulerRotate.y += angle * Time.deltaTime;
                } else if (angle < -0.1) {
                    eulerRotate.y += angle * Time.deltaTime;
                } else {
                    // Inside the ±0.1° dead zone the spin speed decays by 10% per frame instead of
                    // being driven.
                    eulerRotate.y -= eulerRotate.y * 0.1f;
                }
                // Limits the spin to 6 degrees per frame in either direction.
                eulerRotate.y = Mathf.Clamp(eulerRotate.y,-6,6);
                mouseAngle = rotMouseAngle;
            } else {
                eulerRotate.y -= eulerRotate.y * 0.1f;
            }
            // Applied every frame, even after release, so the system keeps coasting while
            // eulerRotate decays.
            sun.transform.localEulerAngles += eulerRotate;
            planet.transform.localEulerAngles += eulerRotate;
        }
    }

    /// <summary>
    /// Подгружаем с сервера данные и генерируем новые звезды.
    /// </summary>
    /// <param name="coordX"></param>
    /// <param name="coordY"></param>
    /// <returns></returns>
    IEnumerator LoadAndGenerateSomeNewStars(int coordX, int coordY) {
        Debug.LogError("Change server path");
        // Requests the neighbours of grid cell (coordX, coordY), waits for the download, parses
        // the JSON response with LitJson and hands the constellations to GenerateStars.
        string url = UniverseSystemInfo.server + "getConstellationNeighbors/" + coordX + "/" + coordY;
        WWW www = new WWW(url);
        Debug.Log(url);
        yield return www;
        Debug.Log(www.text);
        ConstellationNeighborsAdapter consteletionsFromServ = LitJson.JsonMapper.ToObject<ConstellationNeighborsAdapter>(www.text);

        GenerateStars(consteletionsFromServ.constellations);
    }


    /// <summary>
    /// Генерация Созвездий
    /// </summary>
    /// <param name="constellationAdapter"></param>
    private void GenerateStars(ConstellationAdapter[] constellationAdapter) {
        // Index 4 is the centre of the 3x3 block, as GenerateRelativeStars also assumes. It starts
        // at once, edge neighbours (odd indices) follow after 0.1 s and corners after 0.25 s, so
        // the field grows outward.
        for (int i = 0; i < constellationAdapter.Length; i++) {
            if (constellationAdapter[i] != null&&!listOfGeneratedConstelletions.Contains(constellationAdapter[i].constellationNumber)) {
                listOfGeneratedConstelletions.Add(constellationAdapter[i].constellationNumber);
                if (i == 4) {
                    StartCoroutine(GenerateConstellation(constellationAdapter[i], constellationAdapter[i].constellationNumber, 0.0f));
                } else if (i % 2 != 0) {
                    StartCoroutine(GenerateConstellation(constellationAdapter[i], constellationAdapter[i].constellationNumber, 0.1f));
                } else {
                    StartCoroutine(GenerateConstellation(constellationAdapter[i], constellationAdapter[i].constellationNumber, 0.25f));
                }
            }
        }
    }

    /// <summary>
    /// Генерация одного созвездия
    /// </summary>
    /// <param name="constellation"></param>
    /// <param name="number"></param>
    /// <param name="timeWait"></param>
    /// <returns></returns>
	private IEnumerator GenerateConstellation(ConstellationAdapter constellation, int number, float timeWait) {

        yield return new WaitForSeconds(timeWait);

        // The container object is always created, but it is only attached to moveContainer when
        // generation has not been stopped.
        GameObject sozvezrContainer = new GameObject("sozvezdie" + (number));
        if (generationStop == false) {
            sozvezrContainer.transform.parent = moveContainer.transform;
            sozvezrContainer.transform.localPosition = Vector3.zero;
        }
        // One slot per grid cell. Empty cells stay Vector3.zero, and the line loop below treats
        // zero as "no star".
        Vector3[] RelativeStarsInSozvezd = new Vector3[9];
        for (int i = 0; i < constellation.relativeStars.Length; i++) {
            if (constellation.relativeStars[i] != null) {
                int positionInSozvezd = i;
                // Offset of this cell from the selected star's cell, with cells 9 units apart.
                // Example: selectedStar 4 and cell 0 give ((0-1)*9, (0-1)*-9) = (-9, 9).
                Vector2 offsetStarInSozvezd = new Vector2(((positionInSozvezd % 3) - (selectedStar % 3)) * 9, ((positionInSozvezd / 3) - (selectedStar / 3)) * -9);
                int randomSquarePosition = constellation.relativeStars[i].randomSquarePosition;
                // Jitter inside the cell from randomSquarePosition 0..8: -3, 0 or +3 on each axis.
                // Example: 5 gives (3, 0).
                Vector2 RelativeStarselfOffsetInQuadrant = new Vector2(((randomSquarePosition % 3) - 1) * 3, ((randomSquarePosition / 3) - 1) * -3);
                // Constellations are 27 units apart. For the centre constellation's selected star,
                // both the cell offset and centerOffset cancel, so it sits at the origin.
                Vector2 position = ((new Vector2(constellation.xCoordinate, -constellation.yCoordinate) - centerSozvezdCord) * 27 + offsetStarInSozvezd - centerOffset + RelativeStarselfOffsetInQuadrant);
                // Uses the same y-to-z depth rule as GenerateOneStar, so that line ends meet the
                // stars.
                RelativeStarsInSozvezd[i] = new Vector3(position.x, position.y, position.y * (1 / Mathf.Tan(20f)) + 25);
            }
        }

        if (generationStop == false) {
            // The selected star appears first with no delay. The others follow at waitStars*i.
            if (constellation.relativeStars[selectedStar] != null)
                StartCoroutine(GenerateOneStar(constellation, selectedStar, sozvezrContainer, 0));
            for (int i = 0; i < constellation.relativeStars.Length; i++) {
                if (constellation.relativeStars[i] != null && i != selectedStar)
                    StartCoroutine(GenerateOneStar(constellation, i, sozvezrContainer, waitStars * i));
            }
        }

        // waitStars*8 is the delay of the last cell, so the lines start once every star has been
        // scheduled.
        yield return new WaitForSeconds(waitStars * 8);
        int[,] template = templates[constellation.constellationNumber % (templates.Count)];
        for (int i = 0; i < RelativeStarsInSozvezd.Length; i++) {
            for (int j = 0; j < RelativeStarsInSozvezd.Length; j++) {
                // Only the lower triangle (j > i) is read, so each connected pair gets one line.
                // Each line waits waitForLines, so the lines are drawn in one after another.
                if (j > i && template[j, i] == 1 && RelativeStarsInSozvezd[j] != Vector3.zero && RelativeStarsInSozvezd[i] != Vector3.zero) {

                    yield return new WaitForSeconds(waitForLines);
                    if (generationStop == false) {
                        GameObject lineRen = new GameObject("lineRen");
                        lineRen.transform.parent = sozvezrContainer.transform;
                        lineRen.transform.localPosition = Vector3.zero;
                        lineRen.AddComponent<LineRenderer>();
                        LineRenderer line = lineRen.GetComponent<LineRenderer>();
                        line.useWorldSpace = false;
                        line.material = LineMaterial;
                        // Width varies randomly between 0.22 and 0.24, so the lines do not look
                        // identical.
                        line.SetWidth(0.22f + Random.Range(0, 0.02f), 0.22f + Random.Range(0, 0.02f));
                        line.SetPosition(0, RelativeStarsInSozvezd[j]);
                        line.SetPosition(1, RelativeStarsInSozvezd[i]);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Генерация одной звезды
    /// </summary>
    /// <param name="constellation"></param>
    /// <param name="starNum"></param>
    /// <param name="sozvezrContainer"></param>
    /// <param name="timeForWait"></param>
    /// <returns></returns>
	 IEnumerator GenerateOneStar(ConstellationAdapter constellation, int starNum, GameObject sozvezrContainer, float timeForWait) {
        int positionInSozvezd = starNum;
        Vector2 offsetStarInSozvezd = new Vector2(((positionInSozvezd % 3) - (selectedStar % 3)) * 9, ((positionInSozvezd / 3) - (selectedStar / 3)) * -9);
        int randomSquarePosition = constellation.relativeStars[starNum].randomSquarePosition;
        Vector2 RelativeStarselfOffsetInQuadrant = new Vector2(((randomSquarePosition % 3) - 1) * 3, ((randomSquarePosition / 3) - 1) * -3);
        //вычисление координат
        Vector2 position = ((new Vector2(constellation.xCoordinate, -constellation.yCoordinate) - centerSozvezdCord) * 27 + offsetStarInSozvezd - centerOffset + RelativeStarselfOffsetInQuadrant);

        yield return new WaitForSeconds(timeForWait);
        if (generationStop == false) {
            //добавляем эффект
            GameObject instance = Instantiate(Resources.Load("starEffect")) as GameObject;
            instance.transform.parent = sozvezrContainer.transform;
            instance.transform.localPosition = new Vector3(position.x, position.y, position.y * (1 / Mathf.Tan(20f)) + 25);
        }

        yield return new WaitForSeconds(timeForStarEffect);

        GameObject newStar = null;
        if (generationStop == false) {
            // Clones the hologram template. It gets a 2-unit box collider on layer 10 so map
            // raycasts can hit it, and it is activated explicitly because the template is hidden.
            newStar = (GameObject)Instantiate(goloPref);
            newStar.transform.localEulerAngles = Vector3.zero;
            newStar.AddComponent<BoxCollider>();
            newStar.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
            newStar.layer = 10;
            newStar.transform.parent = sozvezrContainer.transform;
            newStar.transform.localPosition = new Vector3(position.x, position.y, position.y * (1 / Mathf.Tan(20f)) + 25);
            newStar.SetActive(true);
            ChangeColor(newStar, constellation.constellationNumber, starNum);
            newStar.AddComponent<SunIdenteficator>();
            SunIdenteficator init = newStar.GetComponent<SunIdenteficator>();
            // Stores the server coordinates without the y negation, together with the cell index
            // and jitter, for use when this star is tapped.
            init.sozvezdCoord = new Vector2(constellation.xCoordinate, constellation.yCoordinate);
            init.sozvezdNum = constellation.constellationNumber;
            init.numOfStar = starNum;
            init.positionOfStarInQuadrant = randomSquarePosition;
		}


		yield return new WaitForSeconds(waitForText);

        // The label is skipped when generation stopped before the star was created.
        if (newStar != null) {
            GameObject text = (GameObject)Instantiate(textPref);
            text.transform.parent = newStar.transform;
            text.transform.localPosition = new Vector3(0, -1.2f, 0);

            text.GetComponent<TextMesh>().text = Converter.numberToExelChars(constellation.constellationNumber) + "-" + (starNum);
        }
    }

    /// <summary>
    /// Создание Вспомогательных реальтивных звезд
    /// </summary>
    private void CreateRelativeStars() {

        // The outer object keeps the camera's pose, and the inner moveContainer is what dragging
        // and centring move. Destroying the outer object clears every generated star and line.
        containerForRelativeStars = new GameObject("containRelativeStars");
        containerForRelativeStars.transform.position = transform.position;
        containerForRelativeStars.transform.rotation = transform.rotation;

        moveContainer = new GameObject("moveContainer");
        moveContainer.transform.position = transform.position;
        moveContainer.transform.rotation = transform.rotation;
        moveContainer.transform.parent = containerForRelativeStars.transform;
        // The planet model is hidden while the constellation field is shown.
        planet.SetActive(false);

        ParticleSystemRenderer renderer = transform.GetComponentInChildren<ParticleSystemRenderer>();

        renderer.velocityScale = 0.2f;
        GenerateRelativeStars();
    }

    private IEnumerator TiltRelativeStars() {
        
        yield return new WaitForEndOfFrame();
    }


    /// <summary>
    /// генерация звезд в режиме 3д карты
    /// </summary>
    private void GenerateRelativeStars() {
        // Reads the nine constellations around the current one. Element 4 is the centre.
        ConstellationInfo constellationInfo = (FindObjectOfType(typeof(ConstellationInfo)) as ConstellationInfo);
        ConstellationAdapter[] constellations = constellationInfo.constellations;
        if (selectedStar == -1)
            selectedStar = 0;

        // Jitter of the selected star in the centre constellation. It becomes centerOffset so that
        // star lands at the origin.
        centerStarrandomSquarePosition = constellations[4].relativeStars[selectedStar].randomSquarePosition;
        centerOffset = new Vector2(((centerStarrandomSquarePosition % 3) - 1) * 3, ((centerStarrandomSquarePosition / 3) - 1) * -3);
        centerSozvezdCord = new Vector2(constellations[4].xCoordinate, -constellations[4].yCoordinate);
        GenerateStars(constellations);
        // The template is hidden. Clones made later by GenerateOneStar are activated on their own.
        goloPref.SetActive(false);
    }
    /// <summary>
    /// Смена цвета
    /// </summary>
    /// <param name="newStar"></param>
    /// <param name="sozvezdNum"></param>
    /// <param name="planetNum"></param>
    private void ChangeColor(GameObject newStar,int sozvezdNum, int planetNum) {

        // Picks a template by constellation number modulo Count-1 and reads its diagonal entry as
        // an index into colors. Example: with 5 templates, sozvezdNum 4 and planetNum 4 use
        // templates[0][4,4]. The target must carry a ColorFinder.
        int[,] templateTest = templates[sozvezdNum % (templates.Count-1)];
        newStar.GetComponent<ColorFinder>().colorPlane.GetComponent<Renderer>().material.SetColor("_TintColor", colors[templateTest[planetNum, planetNum]]);
    }

    /// <summary>
    /// Очистка звездного неба в режиме 3д карты
    /// </summary>
    private void DeleteRelativeStars() {
        // Raising the flag first stops coroutines still in flight from adding objects to the
        // destroyed container.
        generationStop = true;
        ParticleSystemRenderer renderer = transform.GetComponentInChildren<ParticleSystemRenderer>();
        if (renderer != null)
            renderer.velocityScale = 0.2f;
        SaveSystem();

        planet.SetActive(true);
        moveContainer = null;
        if (containerForRelativeStars != null)
            Destroy(containerForRelativeStars.gameObject);
        // Fresh lists let the same cells and constellations be requested and built again the next
        // time the map opens.
        listOfAskForLoadConstelletions = new List<Vector2>();
        listOfGeneratedConstelletions = new List<int>();
    }

    private void SaveSystem() {
        // Re-activates the hologram template and parents it back to this object.
        goloPref.SetActive(true);
        goloPref.transform.parent = gameObject.transform;

    }

    /// <summary>
    /// Переход из режима 3д карты к системе
    /// </summary>
    /// <param name="sozvezdNum"></param>
    /// <param name="sunNum"></param>
    /// <param name="newCenterCoord"></param>
    public void toSystemSize(int sozvezdNum, int sunNum, Vector3 newCenterCoord) {
        // Entering map mode only plays the shrink animation. Leaving it through a tapped star
        // instead starts the centring in Update.
        change = !change;
        if (change) {
            GetComponent<Animation>().PlayQueued("toSmall");
            
            
        } else {
            ChangeColor(goloPref, sozvezdNum, sunNum);
            needCentredSelected = true;
            selectedStar = sunNum;
            selectedSozvezd = sozvezdNum;
            // Negating the star's position moves it to the origin. The z term undoes the +25 depth
            // offset used when placing stars.
            newGlobalCenterCoord = new Vector3(-newCenterCoord.x, -newCenterCoord.y, -(newCenterCoord.z - 25));
        }
    }

	public void Swert()
	{
		// Has no effect unless this camera is showing. Entering map mode re-enables generation,
		// and leaving it clears the stars before playing "toBig".
		if (GetComponent<Camera> ().enabled) {
			change = !change;
			if (change) {
               
                generationStop = false;
                GetComponent<Animation>().PlayQueued("toSmall");
				
			} else {
                DeleteRelativeStars();
                GetComponent<Animation>().PlayQueued("toBig");
				
			}
		
		}
	}

    /// <summary>
    /// Переход в режим 3д карты
    /// </summary>
    /// <returns></returns>
    public IEnumerator switchEffect() {

        backgroundControll.Hide();
        // Receives the state before the swap, so the quick menu switches toward the mode being
        // entered.
        QuickMenuOn(GetComponent<Camera>().enabled);
        yield return new WaitForSeconds(0.4f);
        backgroundControll.Show();
        // Hands the main camera this camera's old state, then flips this one, so exactly one of
        // the pair stays enabled.
        cam.GetComponent<Camera>().enabled = GetComponent<Camera>().enabled;
        GetComponent<Camera>().enabled = !GetComponent<Camera>().enabled;

		// Closing clears the map and hides the hologram. Opening resets map mode and shows the
		// hologram.
		if (!GetComponent<Camera>().enabled) {

			DeleteRelativeStars();
            OffAllObject();
		} else {
            change = false;
            SaveSystem();

            GetComponent<Animation>().PlayQueued("openMap");
			OnAllObject();
		}
	}
    /// <summary>
    /// Применение данных о планетах выбранной звезды
    /// </summary>
    /// <param name="planetInfo"></param>
    /// <param name="starNum"></param>
    /// <param name="sozvezdNum"></param>
	internal void initPlanetsInfo(StarInhabitantAdapter planetInfo, int starNum, int sozvezdNum) {
        for (int i = 0; i < planets.Length; i++) {
            // Each planet slot takes a material chosen by its planetId modulo the number of
            // materials. planetInfo.planets must have at least as many entries as planets.
            planets[i].GetComponent<Renderer>().material = planetMaterials[planetInfo.planets[i].planetId % (planetMaterials.Length)];
        }
        
        ChangeColor(goloPref, sozvezdNum, starNum);
        // Setting change to true first makes Swert toggle it back off. The map stars are then
        // deleted and "toBig" plays, provided this camera is enabled.
        change = true;
        Swert();



        MapHandlerScript main = FindObjectOfType(typeof(MapHandlerScript)) as MapHandlerScript;
        main.systemInfo.getChildByName<TextField>("system_number").text = Converter.numberToExelChars(sozvezdNum) + "-" + (starNum);
    }
}
