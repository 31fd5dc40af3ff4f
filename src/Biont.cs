/*
 * Base component for things that take damage, holding health, size, collider and status fields
 * that subclasses and other code fill in. It caches its capsule collider and gives a shooting
 * target point that depends on whether the object is an Enemy or a BossFly. It also clamps hit
 * positions to the collider's extent around bodyCenterV3. Damage handling and damage dealt are
 * virtual defaults that subclasses can override.
 */
using UnityEngine;

public class Biont : MonoBehaviour {
    [System.NonSerialized]
    public Transform myTF;
    [System.NonSerialized]
    public int maxHp;
    [System.NonSerialized]
    public float MyTFHeigh;
    [System.NonSerialized]
    public float myTFWidth;
    [System.NonSerialized]
    public int curHp;
    public bool isBoss;

    public AnimatorStateInfo curAnimatorStateInfo;
    protected bool BeInCamera;
    protected string curStateName;

    [System.NonSerialized]
    public bool BeInvincible;
    [System.NonSerialized]
    public CapsuleCollider myCapsuleCollider;
    public CapsuleCollider thisCapsuleCollider;
    [System.NonSerialized]
    public bool BeTrackered;
    [System.NonSerialized]
    public Vector3 bodyCenterV3;

    public Transform shadowTF;
    [System.NonSerialized]
    public bool isDead;
    [System.NonSerialized]
    public HurtType curDebuffType;
    [System.NonSerialized]
    public bool isCollideGround;
    [System.NonSerialized]
    public bool isCollideWall;

    /// <summary>
    /// Looks up the collider on this GameObject only when the cache is empty, and reuses it
    /// afterwards.
    /// </summary>
    public CapsuleCollider GetCapsuleCollider() {
        if (myCapsuleCollider)
            return myCapsuleCollider;

        myCapsuleCollider = GetComponent<CapsuleCollider>();
        return myCapsuleCollider;
    }

    public virtual Vector3 getbodyCenterV3() {
        return bodyCenterV3;
    }

    /// <summary>
    /// Besides setting BeInCamera, a position inside the camera view also sets the shared
    /// Data.self.bePlayerShieldStartTime flag to true.
    /// </summary>
    protected void SetBeInCamera() {
        if (CameraMgr.self.IsInCameraView(transform.position)) {
            Data.self.bePlayerShieldStartTime = true;
            BeInCamera = false;
        }
        else {
            BeInCamera = true;
        }
    }

    public bool GetBeInCamera() {
        return BeInCamera;
    }

    /// <summary>
    /// Forwards to the full overload with no crit, the Red hurt type, zero debuff time and the
    /// Normal effect type.
    /// </summary>
    public virtual void SetReceiveAttack(int attack, Vector3 force) {
        SetReceiveAttack(attack, force, false, HurtType.Red, 0, HurtEffectType.Normal);
    }

    public virtual void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, HurtEffectType hurtEffectType = HurtEffectType.Normal) {

    }

    /// <summary>
    /// Returns early when no shadow transform is assigned. Otherwise it casts a ray 300 units
    /// straight down from bodyCenterV3 against the scene layer mask.
    /// </summary>
    public void SetShadow() {
        if (shadowTF == null) {
            return;
        }

        RaycastHit hit;

        if (Physics.Raycast(bodyCenterV3, -Vector3.up, out hit, 300.0f, (int)Data.self.sceneLayerMask)) {
        }
    }

    public virtual int GetDamage() {
        return 1;
    }

    public string GetCurStateName() {
        return curStateName;
    }

    /// <summary>
    /// The casts to Enemy or BossFly run only after GetComponent finds that type on this
    /// GameObject. Vector3.zero is returned when the matching target transform is unassigned.
    /// </summary>
    public Vector3 GetShootTarPos() {
        if (GetComponent<Enemy>()) {
            if (((Enemy)this).shoottarpos == null) {
                return Vector3.zero;
            }
            return ((Enemy)this).shoottarpos.position;
        }
        else if (GetComponent<BossFly>()) {
            if (((BossFly)this).shootTargetPoint == null) {
                return Vector3.zero;
            }
            return ((BossFly)this).shootTargetPoint.position;
        }
        return bodyCenterV3;
    }

    /// <summary>
    /// y is clamped to the capsule's height plus its radius at each end, and z to within one radius
    /// of bodyCenterV3, while x is left unchanged. Example: center y 1, height 2, radius 0.5 gives
    /// limits of -0.5 and 2.5, so a y of 3 becomes 2.5. The method reads myCapsuleCollider, which
    /// GetCapsuleCollider fills.
    /// </summary>
    public virtual Vector3 GetDamagePosition(Vector3 damagePos) {
        float betow = bodyCenterV3.y - myCapsuleCollider.height / 2;
        float above = bodyCenterV3.y + myCapsuleCollider.height / 2;
        float forward = bodyCenterV3.z - myCapsuleCollider.radius;
        float previous = bodyCenterV3.z + myCapsuleCollider.radius;

        if (damagePos.y > above + myCapsuleCollider.radius) {
            damagePos.y = above + myCapsuleCollider.radius;
        }
        else if (damagePos.y < betow - myCapsuleCollider.radius) {
            damagePos.y = betow - myCapsuleCollider.radius;
        }

        if (damagePos.z < forward) {
            damagePos.z = forward;
        }
        else if (damagePos.z > previous) {
            damagePos.z = previous;
        }

        return damagePos;
    }

    /// <summary>
    /// The default disappearance only deactivates the GameObject, without destroying it.
    /// </summary>
    public virtual void SetDisappear() {
        gameObject.SetActive(false);
    }
}
