using UnityEngine;

// плавно перемещает карту к определенной точке
public class cameraFlyMap : MonoBehaviour
{
    // flying true - совершает движение. Стандартно false, истина только в момент
    // движения
    public bool flying = false;
    /// <summary>
    /// Time.time when FlyTo started the current flight.
    /// </summary>
    float startTime;    // т 0 - начало отсчета полета
    /// <summary>
    /// Also the length of movementCurve, so it must be set before Start builds the curve.
    /// </summary>
    public float flyTime;   // льт - время полета
    float dt;           // мгновенное заначение измерения (Time.time - startTime)
    public AnimationCurve movementCurve;        // кривая значения испольхуем для опеределения 
                                                // позиций во времени.
    public Transform oldTarget;     // старый р - прежняя позиция
    public Transform newTarget;     // новый р - куда нужно переместиться
    /// <summary>
    /// Look point, moved along the same path as the container.
    /// </summary>
    public Transform far;           // точка, на которую смотрит камера
    public GameObject realTarget;
    public bool tutor;
    public Transform target;
    public Transform InteractiveObjectsContainer;
    /// <summary>
    /// The camera is reparented under this object, so moving it moves the camera.
    /// </summary>
    public GameObject go;           // контейнер, дочерним объектом которого является камера


    // Use this for initialization
    void Start()
    {

        // Created here, so any value assigned in the inspector is replaced.
        far = new GameObject("Container2").transform;
         
        go = new GameObject("Container");

        // The curve runs from 0 at time 0 to 1 at flyTime, so Evaluate(dt) with dt in seconds
        // gives the blend factor directly.
        movementCurve = AnimationCurve.EaseInOut(0, 0, flyTime, 1);
        // устанавливаем сначала контейнер в позицию цели,
        go.transform.position = target.position;
        // а затем камера становится дочерним объектом контейнера, чтобы двигаться по положению полета
        transform.parent = go.transform;

    }

    
    // то, что передает менеджер в полет
    public void FlyTo(GameObject _target)
    {
        // если цель отличается от той, куда уже летит камера
        if (_target.transform != newTarget)
        {
            //то старая правится, и записывается новая
            oldTarget = target;
            // A new flight always starts from target, the last completed destination, not from
            // where a flight in progress currently is. Repeating the same target is ignored.
            newTarget = _target.transform;
            // запоминаем время подачи команды и запускаем таймер движения
            startTime = Time.time;
            // истина для того, чтобы далее в апдейте начать полет
            flying = true;

        }


    }
    /// <summary>
    /// Field of view narrows from 60 to 40 over the flight. For example, halfway through, lerpVal
    /// 0.5 gives 50.
    /// </summary>
    void Update()
    {

        // если в режиме полета
        if (flying)
        {
            // то берем текущее время и отнимаем время начала полета
            // выходит позиция относительно конечно интервала.
            dt = Time.time - startTime;
            // если задано время полета больше этого дельты,
            if (dt <= flyTime)
            {
                // то ставим взгляд игровой камера на цель полета,
                Camera.main.transform.LookAt(far);
                // а так же инетресующее нас значение позиции,как значение кривой в зависимости от позиции на объекте пути.
                float lerpVal = movementCurve.Evaluate(dt);
                // точка взгляда камеры
                far.position = oldTarget.position * (1 - lerpVal) + newTarget.position * lerpVal;
                // перемещаем объект на основе линейного интерполяцирования  с учетом вычисленной кривой
                go.transform.position = oldTarget.position * (1 - lerpVal) + newTarget.position * lerpVal;
                // + анимация поля зрения
                Camera.main.fieldOfView = 60 - 20 * lerpVal;


            }
            else
            {
                // а если время полета вышло, то останавливаем полет
                // и новая цель становится текущей
                flying = false;
                // Committing the destination here makes it the start point of the next FlyTo.
                target = newTarget;
            }


        }
            
        else {
                
				}
    }
}
