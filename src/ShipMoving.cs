/*
 * Drives a harvesting ship through a repeating loop. It flies to a spot beside a harvest target,
 * holds there for holdingTime with its harvesting effects on, then passes the storage's four
 * waypoints before heading out again. Update uses the current target's GameObject name as its
 * state, so the harvest target must be named "object" and the waypoints "EnteringPoint",
 * "Entering", "Exiting" and "ExitingPoint". Holding pauses movement until a timer runs out, and
 * speed restarts from zero after a harvest and at Exiting.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

public class ShipMoving : MonoBehaviour {

    /// <summary>
    /// Start re-rolls maxSpeed and acceleration, so values set in the inspector are replaced.
    /// </summary>
    public float maxSpeed;
    public float acceleration;
    public GameObject Storage;
    /// <summary>
    /// Only read in Start, to choose whether the first leg heads to the storage's EnteringPoint.
    /// </summary>
    public bool toStorage;
    public float rotationSpeed;
    public float currentSpeed;
    public GameObject target;
    /// <summary>
    /// Set once AsteroidManager first returns an asteroid. Until then Update queries it every
    /// frame.
    /// </summary>
    public bool selected;
    /// <summary>
    /// True while the ship is parked harvesting or turning at a waypoint; Update skips movement
    /// then.
    /// </summary>
    public bool holding;
    /// <summary>
    /// Sets the hold length at a harvest target, while RotationTime sets the hold length at
    /// waypoints.
    /// </summary>
    public float holdingTime;
    public float RotationTime;
    public float startHoldingTime;
    public float HarvestingDistance;
    /// <summary>
    /// One of six unit axis directions, picked once in Start. Scaled by HarvestingDistance, it
    /// offsets the harvest spot from the target's centre, so Vector3.right with distance 3 means 3
    /// units along +x.
    /// </summary>
    public Vector3 _harvestingPoint;
    public Vector3 _targetPosition;
    public GameObject _asteroid;
    /// <summary>
    /// Marks that startHoldingTime is already taken for the current stop, so the timer starts only
    /// once per arrival.
    /// </summary>
    public bool _timeSetted;
    public AsteroidManager asteroidManager;

    private IHarvestingEffect[] _harvestingEffects;

    public float CurrentSpeed
    {
        get
        {
            return currentSpeed;
        }
    }

    public float MaxSpeed
    {
        get
        {
            return maxSpeed;
        }
    }

    void Start()
    {
        maxSpeed = Random.Range(0.45f, 0.60f);
        acceleration = Random.Range(0.025f, 0.035f);	

        asteroidManager = FindObjectOfType(typeof(AsteroidManager)) as AsteroidManager;
        _harvestingPoint = GetHarvestingPoint();

        if (toStorage)
        {
            // This branch sets only a position. target must already be assigned, because Update
            // reads target.name every frame.
            _targetPosition = Storage.GetComponent<Waipoints>().GetEnteringPoint().transform.position;
        }
        else
        {
            target = _asteroid;
            // The ship leaves through the Exiting waypoint first, and the asteroid to visit
            // afterwards is chosen below.
            target = Storage.GetComponent<Waipoints>().GetExiting();


            _asteroid = asteroidManager.GetTargetAsteroid(Storage.transform.position);

            if (target != null)
                _targetPosition = target.transform.position + _harvestingPoint * HarvestingDistance;
        }

        holding = false;
        // Disables collisions between all objects on layer 8; this is a global physics setting.
        Physics.IgnoreLayerCollision(8, 8);

        // Assigning LaserBeam components to an IHarvestingEffect[] relies on LaserBeam
        // implementing that interface.
        _harvestingEffects = gameObject.GetComponentsInChildren<LaserBeam>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!selected)
        {
            _asteroid = asteroidManager.GetTargetAsteroid(Storage.transform.position);

            if (_asteroid != null)
            {
                _targetPosition = target.transform.position + _harvestingPoint * HarvestingDistance;
                selected = true;
            }
        }
        
        // The harvest target is approached at the offset spot beside it, and waypoints at their
        // exact positions. Recomputing this every frame follows a moving target.
        if (target.name == "object")
        {
            _targetPosition = target.transform.position + _harvestingPoint * HarvestingDistance;
        }
        else
        {
            _targetPosition = target.transform.position;
        }

        // Arrival means the remaining distance is under one frame's travel at the current speed.
        // At speed 0 this cannot pass, so the ship needs one frame of acceleration first.
        if (Vector3.Distance(transform.position, _targetPosition) < currentSpeed * Time.deltaTime && Vector3.Distance(transform.position, _targetPosition) > -currentSpeed * Time.deltaTime)
        {
            switch (target.name)
            {
                case "object":
                    // On the first arrival frame only, start the hold timer and the harvesting
                    // sound.
                    if (!_timeSetted)
                    {
                        startHoldingTime = Time.time;
                        _timeSetted = true;
                        holding = true;
                        gameObject.GetComponent<PlaySounds>().PlaySound();
                    }

                    // Re-queried because GetComponentsInChildren skips inactive children by
                    // default, and the ship's children are hidden and shown again during the loop.
                    _harvestingEffects = gameObject.GetComponentsInChildren<LaserBeam>();

                    if (holding)
                    {
                        // Snapping to the exact spot keeps the ship fixed while it harvests.
                        transform.position = _targetPosition;

                        foreach (IHarvestingEffect effect in _harvestingEffects)
                        {
                            effect.SetDistance(HarvestingDistance);
                            effect.Activate();
                            effect.SetTargetPosition(target.transform);
                        }

                        // After the snap the ship sits at target plus offset, so this direction
                        // equals minus the offset and turns the ship toward the target's centre.
                        Look(transform.position - _targetPosition - _harvestingPoint * HarvestingDistance);
                    }
                    else
                    {
                        // The hold has expired: switch the effects off, stop the sound and head to
                        // the storage starting from zero speed.
                        foreach (IHarvestingEffect effect in _harvestingEffects)
                        {
                            effect.Deactivate();
                        }
                        target = Storage.GetComponent<Waipoints>().GetEnteringPoint();
                        _targetPosition = target.transform.position;
                        _timeSetted = false;
                        currentSpeed = 0;
                        gameObject.GetComponent<PlaySounds>().StopSound();
                    }
                    break;
                case "EnteringPoint":
                    if (!_timeSetted)
                    {
                        startHoldingTime = Time.time;
                        _timeSetted = true;
                    }
                    // The ship waits here only if holding is already true; otherwise it targets
                    // Entering on this same frame.
                    if (holding)
                    {
                        Look(Storage.GetComponent<Waipoints>().GetEntering().transform.position - transform.position);
                        transform.parent = Storage.transform;
                    }
                    else
                    {
                        target = Storage.GetComponent<Waipoints>().GetEntering();
                        _targetPosition = target.transform.position;
                        _timeSetted = false;
                    }
                    break;
                case "Entering":
                    if (!_timeSetted)
                    {
                        startHoldingTime = Time.time;
                        _timeSetted = true;
                    }
                    if (holding)
                    {

                    }
                    else
                    {
                        // Reaching Entering hides every direct child before the ship moves on to
                        // Exiting.
                        HideAllChildren();
                        target = Storage.GetComponent<Waipoints>().GetExiting();
                        _targetPosition = target.transform.position;
                        _timeSetted = false;
                    }
                    break;
                case "Exiting":
                    if (!_timeSetted)
                    {
                        // The Exiting stop always holds: speed drops to zero and the ship turns
                        // away from ExitingPoint for RotationTime. After that it shows its
                        // children and heads for ExitingPoint.
                        currentSpeed = 0f;
                        startHoldingTime = Time.time;
                        _timeSetted = true;
                        holding = true;
                    }
                    if (holding)
                    {
                        Look(transform.position - Storage.GetComponent<Waipoints>().GetExitingPoint().transform.position);
                    }
                    else
                    {
                        ShowAllChildren();
                        target = Storage.GetComponent<Waipoints>().GetExitingPoint();
                        _targetPosition = target.transform.position;
                        _timeSetted = false;
                    }
                    break;
                case "ExitingPoint":
                    // On leaving the storage, the asteroid chosen earlier becomes the target and
                    // the next one is picked. The ship is reparented under the scene object named
                    // InteractiveObjects, which must exist.
                    target = _asteroid;
                    _asteroid = asteroidManager.GetTargetAsteroid(Storage.transform.position);
                    holding = false;
                    toStorage = false;
                    _timeSetted = false;
                    transform.parent = GameObject.Find("InteractiveObjects").transform;
                    break;
                default:
                    break;
            }
        }

        // Holds end by time: after holdingTime at a harvest target and after RotationTime
        // elsewhere.
        if (target.name == "object" && holding && Time.time - startHoldingTime > holdingTime)
        {
            holding = false;
        }
        else if (target.name != "object" && holding && Time.time - startHoldingTime > RotationTime)
        {
            holding = false;
        }

        if (!holding)
        {
            Move(_targetPosition);
            Look(_targetPosition - transform.position);
        }

        // Speed grows by acceleration per second until it reaches MaxSpeed, and the last step can
        // overshoot it.
        if (currentSpeed < MaxSpeed) 
		{
			currentSpeed += acceleration * Time.deltaTime;
		}

    }

    /// <summary>
    /// Turns part of the way each frame, in proportion to rotationSpeed and frame time. A zero
    /// direction is skipped because it has no look rotation.
    /// </summary>
    void Look(Vector3 target)
    {
        if (target != Vector3.zero)
        {
            Quaternion rotation = Quaternion.LookRotation(target);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
        }
    }

    /// <summary>
    /// MoveTowards stops exactly at the target instead of passing it.
    /// </summary>
    void Move(Vector3 target)
    {
        transform.position = Vector3.MoveTowards(transform.position, target, currentSpeed * Time.deltaTime);
    }

    Vector3 GetHarvestingPoint()
    {
        // The integer Random.Range excludes its upper bound, so side runs from 0 to 5 and the
        // default branch is never taken.
        int side = Random.Range(0, 6);

        switch (side)
        {
            case 0:
                return Vector3.up;
            case 1:
                return -1 * Vector3.up;
            case 2:
                return Vector3.right;
            case 3:
                return -1 * Vector3.right;
            case 4:
                return Vector3.forward;
            case 5:
                return -1 * Vector3.forward;
            default:
                return Vector3.up;
        }
    }

    void HideAllChildren()
    {
        // Iterating a Transform visits only direct children, so deeper descendants keep their own
        // active state.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    void ShowAllChildren()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
    }

}
