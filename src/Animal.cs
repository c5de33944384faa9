/*
 * Drives one pooled animal through a Rigidbody. Each Update it either heads for
 * WarehouseAttractiveCenter while flagged and on the "Animal" layer, or, when the idle countdown
 * runs out, walks forward (on "Animal") or heads for InnerWarehouse (any other layer); it also
 * rolls a random pick for the attraction center and makes a periodic random turn. Steering methods
 * blend the current velocity with a guide direction, restart a coroutine that swings the model
 * toward lookAtPos over several frames, and reset the idle and turn countdowns. Color and size
 * live in observable properties whose observers swap the material and scale the root. Init runs on
 * every enable, re-randomizes color and size, and clears movement state; reaching the
 * InnerWarehouse trigger pays out wool and hands the object back to AnimalSpawnController.
 */
using System.Collections;
using UnityEngine;

public class Animal : MonoBehaviour
{
    [SerializeField] private Rigidbody rig;
    [SerializeField] private Transform model;
    [SerializeField] private Transform lookAtPos;
    /// <summary>
    /// Frames left before Update gives the animal a fresh push; steering calls refill it so that a
    /// steered animal is not overridden by the idle push.
    /// </summary>
    private int idleUpdate;
    /// <summary>
    /// Number of frames a model turn is spread over; it is also the divisor of the per-frame lerp
    /// fraction in both look coroutines.
    /// </summary>
    [SerializeField] private int maxModelRotateFrame = 30;
    
    // Body Color
    [SerializeField] private MeshRenderer modelSkin;
    /// <summary>
    /// Indexed directly by colorId, so every color id handed out must be a valid index into this
    /// array.
    /// </summary>
    [SerializeField] private Material[] skinColors;

    // Super size
    [SerializeField] private Transform shadow;
    [SerializeField] private Vector3 shadowPositionInNoScale;

    // Property
    [SerializeField] private IntObservableProperty colorId;
    [SerializeField] private IntObservableProperty superSizeScaleId;
    
    // Goto
    [SerializeField] private bool goToAttractionCenter;
    /// <summary>
    /// Handle of a pending delayed attraction; while it is non-null, no further delay can be
    /// queued.
    /// </summary>
    private Coroutine goToAttractionCenterWithDelay;
    /// <summary>
    /// Frames until the next random roll for sending this animal to the attraction center.
    /// </summary>
    private int selectRandomAnimalRemainUpdate;
    /// <summary>
    /// Frames until the next random turn; Init sets it to beginCheckRotateUpdate, and each turn or
    /// steering call sets it to checkRotateInterval.
    /// </summary>
    private int remainCheckRotateUpdate;

    // Animator
    private Coroutine modelLookInFrame;
    private Coroutine velocityChangeInFrame;
    
    [SerializeField] private float highSpeed = 3f;
    [SerializeField] private float lowSpeed = 1f;
    [SerializeField] private int maxIdleUpdate = 300;
    /// <summary>
    /// Weight of the current velocity when blending it with a guide direction, so 0.2 keeps 20% of
    /// the current velocity; GetInterpolationSpeed applies the weights the other way round.
    /// </summary>
    [SerializeField] private float interpolationSpeedRate = 0.2f;
    [SerializeField] private float superSizeScale = 1.2f;
    [SerializeField] private int selectRandomAnimalToWarehouseUpdateInterval = 120;
    /// <summary>
    /// Chance of a pick per roll; a roll happens about every
    /// selectRandomAnimalToWarehouseUpdateInterval frames.
    /// </summary>
    [SerializeField] private float selectRandomAnimalToWarehouseProbability = 0.002f;
    [SerializeField] private float maxRotateDegree = 60f;
    [SerializeField] private int checkRotateInterval = 150;
    [SerializeField] private int beginCheckRotateUpdate = 600;
    [SerializeField] private float driveAwayScale = 1.2f;
    [SerializeField] private float driveAwayScaleDuration = 0.1f;

    /// <summary>
    /// The flag stays set until the next Init, so Update keeps steering this animal to the
    /// attraction center every frame while it is on the "Animal" layer.
    /// </summary>
    public void GoToAttractionCenter()
    {
        goToAttractionCenter = true;
        
        SetDriveAwayScale();
    }
    
    /// <summary>
    /// Ignored while the animal is already heading there or a delay is pending, so repeated calls,
    /// such as those from AnimalPool, do not stack coroutines.
    /// </summary>
    public void GoToAttractionCenterWithDelay(float delay)
    {
        if (!goToAttractionCenter && goToAttractionCenterWithDelay == null)
        {
            goToAttractionCenterWithDelay = StartCoroutine(GoToAttractionCenterWithDelayInner(delay));
        }
    }

    private IEnumerator GoToAttractionCenterWithDelayInner(float delay)
    {
        yield return new WaitForSeconds(delay);
        GoToAttractionCenter();
        goToAttractionCenterWithDelay = null;
    }
    
    /// <summary>
    /// Linear in the id: with superSizeScale 1.2, id 0 gives 1, id 1 gives 1.2 and id 2 gives 1.4.
    /// </summary>
    private float GetSuperSizeScaleById(int scaleId)
    {
        return scaleId * (superSizeScale - 1f) + 1;
    }
    
    /// <summary>
    /// Scales the whole root, separately from the drive-away pulse, which scales only the model and
    /// the shadow.
    /// </summary>
    private void OnSuperSizeScaleIdChange(int value)
    {
        var scale = GetSuperSizeScaleById(value);
        transform.localScale = Vector3.one * scale;
    }
    
    private void SetColor(int value)
    {
        colorId.Value = value;
    }
    
    private void SetSuperSizeScale(int value)
    {
        superSizeScaleId.Value = value;
    }

    private void OnColorIdChange(int value)
    {
        modelSkin.material = skinColors[value];
    }

    /// <summary>
    /// Awake runs before the first OnEnable, so the properties and their observers already exist
    /// when Init sets color and size.
    /// </summary>
    private void Awake()
    {
        colorId = new IntObservableProperty(0, string.Empty, false);
        colorId.AddObserver(OnColorIdChange);
        superSizeScaleId = new IntObservableProperty(0, string.Empty, false);
        superSizeScaleId.AddObserver(OnSuperSizeScaleIdChange);
    }

    private void OnEnable()
    {
        Init();
    }

    private void Update()
    {
        // The early return skips the random pick and the random turn while the animal heads for
        // the center. The layer check lets an animal moved to another layer fall back to the idle
        // branch.
        if (goToAttractionCenter && gameObject.layer == LayerMask.NameToLayer("Animal"))
        {
            var axis = (WarehouseAttractiveCenter.instance.transform.position - transform.position)
                .normalized;
            // Setting the velocity to the axis first makes the blend inside the steering call come
            // out exactly along the axis; the call then raises the speed to highSpeed.
            rig.velocity = axis * lowSpeed;
            TurnToDirectionAndSetSpeedWithInterpolation(axis, highSpeed);
            return;
        }
        else if ((--idleUpdate) < 0)
        {
            ResetIdle();
            if (gameObject.layer == LayerMask.NameToLayer("Animal"))
            {
                // As above, the blend yields exactly the model's forward, and the speed stays at
                // lowSpeed.
                rig.velocity = model.transform.forward * lowSpeed;
                TurnToDirectionAndSetSpeedWithInterpolation(model.transform.forward, lowSpeed);
            }
            else
            {
                var axis = (InnerWarehouse.instance.transform.position - transform.position)
                    .normalized;
                // Off the "Animal" layer, the idle push aims at InnerWarehouse and uses highSpeed
                // instead.
                rig.velocity = axis * lowSpeed;
                TurnToDirectionAndSetSpeedWithInterpolation(axis, highSpeed);
            }
        }

        // Refilled to the interval whenever it drops below zero, so a roll happens every interval
        // + 1 frames.
        if ((--selectRandomAnimalRemainUpdate) < 0)
        {
            selectRandomAnimalRemainUpdate = selectRandomAnimalToWarehouseUpdateInterval;
            // Random picks only start once the global "HavePassGuide" flag is true.
            if (ObservableProperty<bool>.GetValue("HavePassGuide") && Random.value <= selectRandomAnimalToWarehouseProbability)
            {
                GoToAttractionCenter();
            }
        }

        if ((--remainCheckRotateUpdate) < 0)
        {
            ResetRemainRotate();
            // Turns by a random angle while keeping the current speed.
            TurnToDirectionAndTurnVelocityWithInterpolation(GetRandomRotatePosition());
        }
    }

    private void ResetRemainRotate()
    {
        remainCheckRotateUpdate = checkRotateInterval;
    }

    /// <summary>
    /// Random.value in [0,1] maps through cos(pi*v) to a turn in [-maxRotateDegree,
    /// maxRotateDegree], landing near the ends more often than near zero. With 60 degrees, v 0
    /// gives +60, v 0.5 gives 0 and v 1 gives -60. The result is a unit XZ vector at the new yaw,
    /// where yaw 0 points along +Z.
    /// </summary>
    private Vector3 GetRandomRotatePosition()
    {
        var currentDegree = model.transform.rotation.eulerAngles.y;
        var diff = maxRotateDegree * Mathf.Cos(Mathf.PI * Random.value);
        var targetDegree = Mathf.Deg2Rad * (diff + currentDegree);

        return new Vector3(Mathf.Sin(targetDegree), 0f, Mathf.Cos(targetDegree));
    }

    private void ResetIdle()
    {
        idleUpdate = maxIdleUpdate;
    }

    /// <summary>
    /// Any change to these four skill levels plays the drive-away scale pulse; OnDestroy
    /// unsubscribes from the same four, guarded in case the manager is already gone.
    /// </summary>
    private void Start()
    {
        var animalSpawnRateSkill = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel("SpawnRate");
        animalSpawnRateSkill.AddObserver(OnAnimalSkillLevelChange);
        var superSizeSkill = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel("SuperSize");
        superSizeSkill.AddObserver(OnAnimalSkillLevelChange);
        var woolSkill = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel("WoolQuantity");
        woolSkill.AddObserver(OnAnimalSkillLevelChange);
        var woolValueSkill = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel("WoolValue");
        woolValueSkill.AddObserver(OnAnimalSkillLevelChange);
    }

    private void OnDestroy()
    {
        if(null != BaseManager<CurrentMapFarmFactorySkillManager>.instance) {
            var animalSpawnRateSkill = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel("SpawnRate");
            animalSpawnRateSkill.RemoveObserver(OnAnimalSkillLevelChange);
            var superSizeSkill = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel("SuperSize");
            superSizeSkill.RemoveObserver(OnAnimalSkillLevelChange);
            var woolSkill = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel("WoolQuantity");
            woolSkill.RemoveObserver(OnAnimalSkillLevelChange);
            var woolValueSkill = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel("WoolValue");
            woolValueSkill.RemoveObserver(OnAnimalSkillLevelChange);
        }
    }

    private void OnAnimalSkillLevelChange(int value)
    {
        SetDriveAwayScale();
    }
    
    /// <summary>
    /// Runs on every enable, so a reused pooled object starts fresh.
    /// </summary>
    public void Init()
    {
        gameObject.layer = LayerMask.NameToLayer("Animal");
        SetColor(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetRandomColorIdBySkill());
        SetSuperSizeScale(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetRandomSuperSizeScaleBySkill());
        // Coroutines stop when the object is deactivated, so a pulse cut short could leave the
        // model and shadow enlarged; resetting them here undoes that.
        model.localScale = Vector3.one;
        shadow.localScale = Vector3.one;
        goToAttractionCenter = false;
        if (goToAttractionCenterWithDelay != null)
        {
            StopCoroutine(goToAttractionCenterWithDelay);
        }
        goToAttractionCenterWithDelay = null;
        
        // The first random turn waits longer than later ones.
        remainCheckRotateUpdate = beginCheckRotateUpdate;
    }

    /// <summary>
    /// Leaving the "Animal" layer makes Update's idle push aim at InnerWarehouse and stops
    /// attraction-center steering.
    /// </summary>
    public void SetLayerAndGoToPosition(string layerName, Vector3 position)
    {
        gameObject.layer = LayerMask.NameToLayer(layerName);
        GoToPosition(position);
    }

    /// <summary>
    /// Sets the full highSpeed velocity straight at the target with no blending; only the model
    /// turn is spread over frames.
    /// </summary>
    public void GoToPosition(Vector3 position)
    {
        var direction = (position - transform.position).normalized * highSpeed;
        rig.velocity = direction;
        SetModelRotation(direction);
        ResetIdle();
    }

    /// <summary>
    /// Changes direction only: the speed magnitude is kept, and the countdowns are left untouched.
    /// </summary>
    private void TurnToDirectionAndTurnVelocityWithInterpolation(Vector3 guideVelocity)
    {
        var direction = GetVelocityWithInterpolation(guideVelocity);
        SetModelRotation(direction);
        rig.velocity = rig.velocity.magnitude * direction.normalized;
    }

    /// <summary>
    /// Blends unnormalized vectors, so a fast current velocity pulls harder. With rate 0.2,
    /// velocity (3,0,0) and guide (0,0,1), the blend is (0.6,0,0.8), which is already unit length.
    /// </summary>
    private Vector3 GetVelocityWithInterpolation(Vector3 guideVelocity)
    {
        var speed = (rig.velocity * interpolationSpeedRate +
                     guideVelocity * (1 - interpolationSpeedRate));            
        return speed.normalized;
    }

    /// <summary>
    /// Used by Baffle; the multiplier scales highSpeed.
    /// </summary>
    public void TurnToDirectionAndSetHighSpeedWithInterpolation(Vector3 guideVelocity, float multiplier)
    {
        TurnToDirectionAndSetSpeedWithInterpolation(guideVelocity, highSpeed * multiplier);
    }

    private void TurnToDirectionAndSetSpeedWithInterpolation(Vector3 guideVelocity, float speed)
    {
        var direction = GetVelocityWithInterpolation(guideVelocity);
        SetModelRotation(direction);   
        rig.velocity = direction.normalized * speed;
        
        ResetIdle();
        ResetRemainRotate();
    }

    /// <summary>
    /// Applies a force of size speedMultiplier along the blended unit direction instead of setting
    /// the velocity; the model turn then follows the actual velocity as it changes.
    /// </summary>
    public void TurnToDirectionAndAddForceWithInterpolation(Vector3 guideVelocity, float speedMultiplier)
    {
        var direction = GetVelocityWithInterpolation(guideVelocity);
        SetModelRotationByVelocity();   
        AddForce(direction * speedMultiplier);
        
        ResetIdle();
        ResetRemainRotate();
    }

    /// <summary>
    /// StartCoroutine cannot run on an inactive object, hence the check. Each pulse restores a
    /// scale of one when it ends.
    /// </summary>
    public void SetDriveAwayScale()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(PlayDriveAwayScale());
        }
    }

    private IEnumerator PlayDriveAwayScale()
    {
        model.localScale = Vector3.one * driveAwayScale;
        shadow.localScale = Vector3.one * driveAwayScale;
        yield return new WaitForSeconds(driveAwayScaleDuration);
        model.localScale = Vector3.one;
        shadow.localScale = Vector3.one;
    }
    
    /// <summary>
    /// Stops any running turn first, so two coroutines never move lookAtPos at once.
    /// </summary>
    private void SetModelRotation(Vector3 direction)
    {
        if (modelLookInFrame != null)
        {
            StopCoroutine(modelLookInFrame);
            modelLookInFrame = null;
        }

        if (gameObject.activeSelf)
        {
            modelLookInFrame = StartCoroutine(ModelLookInFrame(direction, maxModelRotateFrame));
        }
    }

    private void SetModelRotationByVelocity()
    {
        if (modelLookInFrame != null)
        {
            StopCoroutine(modelLookInFrame);
            modelLookInFrame = null;
        }

        if (gameObject.activeSelf)
        {
            modelLookInFrame = StartCoroutine(ModelLookByVelocityInFrame(maxModelRotateFrame));
        }
    }

    private void AddForce(Vector3 velocity)
    {
        rig.AddForce(velocity);
    }

    /// <summary>
    /// With 30 frames, the loop runs 29 times at fractions 1/30, 2/30 and so on up to 29/30, each
    /// lerping from the point's current spot. It then snaps to the target, so the turn always ends
    /// exactly on it; y is zeroed on both ends.
    /// </summary>
    private IEnumerator ModelLookInFrame(Vector3 direction, int modelRotateFrame)
    {
        model.LookAt(lookAtPos);
        
        while (--modelRotateFrame > 0)
        {
            lookAtPos.localPosition =
                Vector3.Lerp(lookAtPos.localPosition.NewY(0), direction.NewY(0), 1 - modelRotateFrame / (float)maxModelRotateFrame);
            model.LookAt(lookAtPos);
            
            yield return new WaitForEndOfFrame();
        }

        lookAtPos.localPosition = direction.NewY(0);
        model.LookAt(lookAtPos);
    }
    
    /// <summary>
    /// Same schedule as ModelLookInFrame, but it reads rig.velocity every frame, so the model
    /// follows a velocity that a force is still changing.
    /// </summary>
    private IEnumerator ModelLookByVelocityInFrame(int modelRotateFrame)
    {
        model.LookAt(lookAtPos);
        
        while (--modelRotateFrame > 0)
        {
            lookAtPos.localPosition =
                Vector3.Lerp(lookAtPos.localPosition.NewY(0), rig.velocity.normalized.NewY(0), 1 - modelRotateFrame / (float)maxModelRotateFrame);
            model.LookAt(lookAtPos);
            
            yield return new WaitForEndOfFrame();
        }

        lookAtPos.localPosition = rig.velocity.normalized.NewY(0);
        model.LookAt(lookAtPos);
    }

    /// <summary>
    /// On separating from another animal, this animal's velocity becomes what the other animal's
    /// GetInterpolationSpeed returns for the hit rigidbody's velocity, and the model turns toward
    /// it.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Animal")) 
        {
            var speed = collision.collider.GetComponent<Animal>().GetInterpolationSpeed(collision.rigidbody.velocity);
            rig.velocity = speed;
            SetModelRotation(speed);
            ResetIdle();
        }
    }

    /// <summary>
    /// Keeps 1 - interpolationSpeedRate of this velocity and adds interpolationSpeedRate of the
    /// argument, the reverse weighting of GetVelocityWithInterpolation, and does not normalize the
    /// result.
    /// </summary>
    public Vector3 GetInterpolationSpeed(Vector3 collisionSpeed)
    {
        return rig.velocity * (1 - interpolationSpeedRate) + collisionSpeed * interpolationSpeedRate;
    }

    /// <summary>
    /// Gray shows the velocity; red runs to the look target at height zero.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.gray;
        Gizmos.DrawLine(transform.position, transform.position + rig.velocity);
        Gizmos.DrawSphere(transform.position + rig.velocity, 0.05f);
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, lookAtPos.position.NewY(0));
    }

    public int GetColorId()
    {
        return colorId.Value;
    }

    public int GetSuperSizeScaleId()
    {
        return superSizeScaleId.Value;
    }

    /// <summary>
    /// The wool paid is the WoolQuantity effect times the color, size and buff multipliers: effect
    /// 10, color 2, size 1.5 and buff 1 give 30. Recycle then deactivates the object and lowers the
    /// live count.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("InnerWarehouse"))
        {
            var colorMultiplier = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetMultiplierByColorId(colorId.Value);
            var superSizeMultiplier = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetMultiplierBySuperSizeScaleId(superSizeScaleId.Value);
            var woolValueAdditionMultiplier = ObservableProperty<float>.GetValue("WoolValueBuffMultiplier");
            var multiplier = colorMultiplier * superSizeMultiplier * woolValueAdditionMultiplier;
            var woolQuantity = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("WoolQuantity").Value * multiplier;
            BaseManager<FarmFactoryDataManager>.instance.GetWool(woolQuantity);
            
            WarehouseScaleAnim.instance.PlayScaleAnim();
            AnimalSpawnController.instance.Recycle(gameObject);
        }
    }
}
