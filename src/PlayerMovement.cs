/*
 * Moves the player's Rigidbody2D from raw axis input on each physics step, and drives the walk
 * animation and footstep sound. A lock counter changed through LockMove stops movement driven by
 * input. Shooting and hits add knockback and take a lock for a fixed time. Weapon abilities and
 * autoMove start timed auto-movement, which overrides both input and locks until its timer ends or
 * a wall hit stops it. Saving only marks the game as started, and loading then places the player
 * at a fixed point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour, ILoadSave
{
    public Vector2 movementVector;
    private Rigidbody2D rb;
    public Vector2 LookDir;
    private float speed = 0.7f;

    private bool canMove;
    /// <summary>
    /// Count of LockMove(true) calls not yet undone; movement resumes only at zero or below.
    /// </summary>
    public int moveLock;

    private AudioSource thisAudio;

    Animator anim;

    public bool MovementSpeedIncreaseForSwordPassive;

    private PlayerStats playerStats;


    public delegate void HitAWall();
    public static event HitAWall onWallHit;

    /// <summary>
    /// Also closes an open inventory before locking it, because Tab cannot close the inventory
    /// while it is locked.
    /// </summary>
    public void lockAll(bool lockIt)
    {
        LockMove(lockIt);
        PlayerInventory inv = GameManager.instance.Player.GetComponent<PlayerInventory>();
        if (inv.opened)
        {
            inv.CloseInventory();
        }
        inv.LockInventory(lockIt);
        GameManager.instance.LockShoot(lockIt);
    }

    public void LockMove(bool move)
    {

        if(move)
            moveLock++;
        else
        {
            moveLock--;
        }

        if(moveLock > 0)
        {
            canMove = false;
        }
        else
        {
            canMove = true;
        }

    }

    private void Start()
    {
        WeaponAbility.usedWeaponAbility += autoMove;
        anim = GetComponent<Animator>();
        thisAudio = GetComponent<AudioSource>();

        moveLock = 0;
        playerStats = gameObject.GetComponent<PlayerStats>();
        canMove = true;
        Staff.OnShoot += OnShoot;
        HandProjectile.OnHit += OnHit; EnemiesCatcher.hitAwall += StopAutoMove;
        rb = GetComponent<Rigidbody2D>();
   
    }

    /// <summary>
    /// Unsubscribes from the same four static events that Start subscribed to, so they stop calling
    /// this component after it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        WeaponAbility.usedWeaponAbility -= autoMove;
        Staff.OnShoot -= OnShoot;
        HandProjectile.OnHit -= OnHit;
        EnemiesCatcher.hitAwall -= StopAutoMove;
    }

    /// <summary>
    /// Applies knockback opposite to the shot direction as an impulse of 13 times the mass, and
    /// locks movement for 0.15 seconds.
    /// </summary>
    private void OnShoot(Vector2 dir)
    {
        StartCoroutine(ShootAction(0.15f));
        rb.AddForce(dir * (-13 * rb.mass),ForceMode2D.Impulse);

    }

    private void OnHit(Vector2 dir)
    {
        StartCoroutine(ShootAction(1));
        rb.AddForce(dir * (-1 * rb.mass), ForceMode2D.Impulse);
    }

    /// <summary>
    /// Holds a movement lock for length seconds, and zeroes the velocity after 0.15 seconds to end
    /// the knockback slide. For a shot length is 0.15, so the second wait is zero; for a hit it is
    /// 1, so the lock lasts another 0.85 seconds.
    /// </summary>
    IEnumerator ShootAction(float length)
    {
        LockMove(true);
        yield return new WaitForSeconds(0.15f);
        rb.velocity = Vector2.zero;
        yield return new WaitForSeconds(length-0.15f);
        LockMove(false);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        string colliderTag = col.transform.tag;

        if(colliderTag == "Collision" || colliderTag =="StopsSpear")
        { onWallHit?.Invoke(); }
    }

    public void autoMove(float time, Vector2 dir)
    {
        autoMoveVector = dir;
        StartCoroutine(AutoMoveTimer(time));
    }

    /// <summary>
    /// Subscribed to WeaponAbility.usedWeaponAbility, and acts only for weapon 4. The direction is
    /// the mouse position relative to the screen centre, mapped to -1..1, so a mouse at three
    /// quarters of the width gives x = 0.5.
    /// </summary>
    private void autoMove(float time, int whichWeapon)
    {
        if(whichWeapon != 4) { return; }

        autoMoveVector.x = Mathf.Clamp(Input.mousePosition.x / Screen.width * 2 - 1, -1f, 1f);
        autoMoveVector.y = Mathf.Clamp(Input.mousePosition.y / Screen.height * 2 - 1, -1f, 1f);
        StartCoroutine(AutoMoveTimer(time));
    }

    private bool IsAutoMove;
    Vector2 autoMoveVector;
    IEnumerator AutoMoveTimer(float time)
    {
        IsAutoMove = true;
        yield return new WaitForSeconds(time);
        IsAutoMove = false;
    }

    /// <summary>
    /// Raised by EnemiesCatcher.hitAwall, and ends auto-movement early.
    /// </summary>
    private void StopAutoMove()
    {
        IsAutoMove = false;
    }

    private void Update()
    {
        
        // Input is not read during auto-movement, so movementVector keeps its last value.
        if (IsAutoMove)
        {
            return;
        }

        if (!canMove)
        {
            
            anim.SetFloat("XAxis", LookDir.x);
            anim.SetFloat("YAxis", LookDir.y);
            anim.SetBool("IsMoving", false);
            if (thisAudio.isPlaying)
                thisAudio.Stop();
            return;
        }

        movementVector.x = Input.GetAxisRaw("Horizontal");
        movementVector.y = Input.GetAxisRaw("Vertical");

        anim.SetFloat("XAxis", movementVector.x);
        anim.SetFloat("YAxis", movementVector.y);




        if (movementVector == Vector2.zero)
        {
            anim.SetFloat("XAxis", LookDir.x);
            anim.SetFloat("YAxis", LookDir.y);
            anim.SetBool("IsMoving", false);
        }
        if (movementVector != Vector2.zero)
        {
            anim.SetBool("IsMoving", true);
            LookDir.x = movementVector.x;
            LookDir.y = movementVector.y;

            thisAudio.clip = AudioManager.Instance.PlayerMovementAudio;

            // The clip starts again only after the previous one has ended, so footsteps do not
            // overlap.
            if (thisAudio.isPlaying)
                return;
            thisAudio.PlayOneShot(AudioManager.Instance.PlayerMovementAudio);
            return;
        }
        if (thisAudio.isPlaying)
            thisAudio.Stop();
        


    }

    private void FixedUpdate()
    {

        if (IsAutoMove)
        {
            anim.SetFloat("XAxis", autoMoveVector.x);
            anim.SetFloat("YAxis", autoMoveVector.y);

            anim.SetBool("IsMoving", true);

            // Auto-movement runs at twice the base speed, 1.4, or 1.4 / 1.5 ≈ 0.93 on a diagonal,
            // along the normalized direction. It ignores the movement speed modifier.
            float controllSpeedTemp = speed*2;

            if (autoMoveVector.x != 0 && autoMoveVector.y != 0)
            {
                //diagonal
                controllSpeedTemp = (speed * 2)/1.5f;
            }

            rb.MovePosition(rb.position + autoMoveVector.normalized * (controllSpeedTemp * Time.deltaTime));
            return;
        }

        if (!canMove) { return; }

        float controllSpeed = speed;

        // Raw axes give a diagonal vector of length about 1.41, so 0.7 / 1.5 ≈ 0.47 becomes about
        // 0.66 along the diagonal. The modifier is added after this reduction, so it is not
        // scaled.
        if(movementVector.x != 0 && movementVector.y != 0)
        {
            //diagonal
            controllSpeed = speed / 1.5f;
        }

        controllSpeed += playerStats.getMovementSpeedMod();
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        rb.MovePosition(rb.position + movementVector * (controllSpeed * Time.deltaTime));
    }

    public void LoadData(DataToLoadSave data)
    {
        // Any save sets started, so every later load puts the player at this fixed point; the
        // position itself is not saved.
        if(data.started)
        {
            transform.position = new Vector3(0.363f, 2.145f);
        }
    }

    public void SaveData(ref DataToLoadSave data)
    {

        data.started = true;
    }

}
