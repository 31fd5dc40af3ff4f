/*
 * A rolling ball enemy that registers itself as Data.curSnowBall. Only the registered ball loops
 * its rolling sound and can trigger the camera shake. It moves along its local z by Translate
 * while its physics x/z velocity is held at zero. When its z distance to the player falls below
 * the contact threshold, it damages the player and dies. Its death clears the registration so
 * another ball can claim it.
 */
using UnityEngine;

public class MonsterSnowBall : LandEnemy
{

    public int baseDamage;
    public int addDamage;
    private int curDamage;
    private int direction; //left 1,right -1
    public AudioClip moveAudio;
    private float moveAudioTime;
    public GameObject shakeCamera;

    protected override bool selfinit()
    {
        // Example: baseDamage 20, addDamage 5 and chapter level 2 give 30. The facing is set by
        // mirroring the scale's x and turning 180° about y, depending on which side of the player
        // it spawns.
        curDamage = baseDamage + Data.self.GetChapterLv() * addDamage;
        if (Player.self.transform.position.z < myTF.position.z)
        {
            direction = -1;
            myTF.localScale = new Vector3(1f, 1f, 1f);
            myTF.localRotation = Quaternion.Euler(new Vector3(0,0,0));
        }
        else
        {
            direction = -1;
            myTF.localScale = new Vector3(-1f, 1f, 1f);
            myTF.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        if (myCapsuleCollider == null)
        {
            myCapsuleCollider = myTF.GetComponent<CapsuleCollider>();
        }
        moveAudioTime = 0f;
        // Registering here overwrites any ball registered earlier.
        Data.self.curSnowBall = this;
        return base.selfinit();
    }
   protected void Update()
    {
       if (isDead)
       {
           return;
       }
       // Physics is left only the vertical component (gravity), so all horizontal travel comes
       // from Translate.
       if (myRigidbody.velocity.x!=0 || myRigidbody.velocity.z!=0)
       {
           myRigidbody.velocity = new Vector3(0,myRigidbody.velocity.y,0);
       }

       if (Data.self.curSnowBall==null)
       {
           Data.self.curSnowBall=this;
       }
       // The clip is restarted each time its length runs out. Example: a 1.5 s clip is re-fired
       // about every 1.5 s while this ball stays registered.
       if (moveAudioTime <= 0 && Data.self.curSnowBall == this)
       {
            SoundEffectMgr.self.SetPlayEffectAC(moveAudio);
            moveAudioTime = moveAudio.length;
       }
       else if (Data.self.curSnowBall == this)
       {
            moveAudioTime -= Tool.deltaTime;
       }
       if (transform && shoottarpos)
       {
           bodyCenterV3 = shoottarpos.position + capsuleColliderCenterV3;
       }
       else
       {
           bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
       }
       // Hit test on z only: |Δz| < collider radius + player width − 5. Example: radius 3 and
       // width 4 need |Δz| < 2.
       if (Mathf.Abs(Player.self.transform.position.z-myTF.position.z)<(myCapsuleCollider.radius+Player.self.myTFWidth-5))
       {
           Player.self.SetReceiveAttack(curDamage, Vector3.zero, false, attacktype, attackdizzytime);
           gotodead();
       }
       else
       {
           myTF.Translate(Vector3.forward * direction * MoveSpeed * Tool.deltaTime); 
       }
        
    }
   /// <summary>
   /// An empty override, so state changes requested by the base class have no effect on this enemy.
   /// </summary>
   protected override void SetState(StateEnum state)
   {
       
   }
   /// <summary>
   /// Clearing the slot lets a surviving ball claim it in its next Update.
   /// </summary>
   protected override void setDead()
   {
       base.setDead();
       StartCoroutine(StartDead());
       Data.self.curSnowBall = null;
   }

   /// <summary>
   /// Only the currently registered ball activates the shake object.
   /// </summary>
   public void playShake()
   {
       if (shakeCamera!=null && Data.self.curSnowBall==this)
       {
           shakeCamera.SetActive(true);
       }
       
   }
}
