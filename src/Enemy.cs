/*
 * Drives a shooting enemy that turns toward the player and camera, fires every second and reports
 * hits. Start launches a loop that calls Attack each second. Attack sets state to 1, and Update
 * reads state every frame to choose the Animator parameter. Update also turns the body and builds
 * up fall speed while GroundChecking finds no ground. A hit on a collider named Player or Gaurd
 * sends ApplyDamage with 1 to Target, and a Player hit also shows a blood overlay for half a
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
[RequireComponent (typeof (CharacterController))]
[RequireComponent(typeof(DamageManager))]

public class Enemy : MonoBehaviour
{
    public Transform Target, playerCam;
    public float GravityMult = 1;
    public float Slip = 10, Speed = 3;
    float fallvelocity;
    Vector3 moveDirection;
    public Transform Myself;
    public AudioClip[] footstepSound;
    public Vector3 targetPosition;
    public float offset;
	public float offset1;
	public int state;
    public float DistanceToGround = 0.1f;
    CharacterController characterController;
    Animator Anim;
    public GameObject MuzzlFlash;
    public bool Hold;
    bool isGrounded=false;
    public AudioSource plyerhitSound;
    public GameObject Player,bloodStain;
    void Start()
    {
        // The loop starts before Anim and characterController are fetched, but its first Attack
        // waits one second, so both are set by then.
        StartCoroutine(playerDamageWait());
		Anim = GetComponent<Animator>();
        if (Myself == null)
            Myself = gameObject.transform;
        characterController = GetComponent<CharacterController>();
		
    }
    IEnumerator playerDamageWait()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            Attack();
            yield return new WaitForEndOfFrame();
        }
    }
    void Update()
    {
        transform.LookAt(Player.transform.position);
        isGrounded = GroundChecking();
        // The aim point follows the camera sideways by offset, and z keeps whatever value
        // targetPosition already holds.
        targetPosition.x = playerCam.transform.position.x + offset;
        if (SceneManager.GetActiveScene().name == "Level4")
        {
            // On Level4 the enemy keeps its own height, so it turns only horizontally.
            targetPosition.y = transform.position.y;
        }
        else
        {
            targetPosition.y = playerCam.transform.position.y;
        }
            var targetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);
        // Starts from the rotation LookAt just set, and at 60 fps a factor of 5 covers about a
        // twelfth of the remaining angle each frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5);
        switch (state)
        {
            case 0:
                // Yields 0 or 1, since the int overload of Random.Range excludes its upper bound.
                Anim.SetInteger("Idle", Random.Range(0, 2));
                break;
            case 1:
                Anim.SetTrigger("Attack");
                moveDirection = Vector3.zero;
                break;
            case 2:
                MuzzlFlash.SetActive(false);
                Anim.SetTrigger("Death");
                moveDirection = Vector3.zero;
                break;
            case 3:
                Anim.SetTrigger("walk");
                break;
        }
        moveDirection.y = fallvelocity;
        if (!isGrounded)
        {
            // At 60 fps with GravityMult 1 this adds 1.5 downward each frame.
            fallvelocity -= 9 * 10 * GravityMult * Time.deltaTime;
        }
    }
    public bool GroundChecking()
    {
        if (GetComponent<Collider>())
        {
            if (characterController.isGrounded)
            {
                return true;
            }
            RaycastHit hit;
            // The ray starts at the collider's centre, so by default it reaches only 0.2 below it.
            if (Physics.Raycast(GetComponent<Collider>().bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f))
            {
                return true;
            }
        }
        return false;
    }
    void Attack()
    {
        transform.LookAt(Player.transform.position);
        state = 1;
        RaycastHit hit;

        // Attack
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        // The longer vector only affects the debug line, because the raycast below has no distance
        // limit.
        fwd *= 10000;
        Debug.DrawRay(Myself.position, fwd, Color.red);
        MuzzlFlash.SetActive(true);
        if (Physics.Raycast(transform.position, fwd, out hit))
        {
            // Both branches damage Target, not the collider that was hit.
            if (hit.collider.name == "Gaurd")
            {
                Debug.LogError("Damaging");
                Target.SendMessage("ApplyDamage", 1f);
            }
            else if (hit.collider.name == "Player")
            {
                plyerhitSound.Play();
                bloodStain.SetActive(true);
                StartCoroutine(stainGap());
                Debug.LogError("Damaging");
                Target.SendMessage("ApplyDamage", 1f);
                
            }
        }

    }
    IEnumerator stainGap()
    {
        // Each Player hit starts its own timer, so with hits one second apart the stain shows for
        // half of each second.
        yield return new WaitForSeconds(0.5f);
        bloodStain.SetActive(false);

    }
}
