/*
 * Moves a pet toward one of two target transforms each frame, drives its Animator's isMove and
 * isVic flags, and mirrors it to face its target. The target comes from SelectPet.SLPet's active
 * pet objects and from InputManager.fire, with InputManager.manager.win snapping the pet onto its
 * target.
 */
using UnityEngine;

public class petMove : MonoBehaviour {

    public Transform pos1;
    public Transform pos2;
    private Animator anim;

    /// <summary>
    /// Assumes the object starts facing right; flip keeps this flag in step with the sign of
    /// localScale.x.
    /// </summary>
    private bool faceRight = true;

    public float speed = 1f;

    // Use this for initialization
    void Start()
    {

        // Detaches from any parent so that the pet moves in world space and is not carried along
        // by the parent's own motion.
        transform.parent = null;

        anim = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {

        // This half-speed step runs in addition to the fire-driven step below, so the pet can move
        // twice in one frame.
        if (SelectPet.SLPet.PetF.activeInHierarchy)
        {
            if (transform.position != pos1.position)
            {
                // With speed 1 and a frame time of 0.02, the step is 0.01 units; MoveTowards never
                // overshoots, so the position ends exactly on pos1 and the equality branch can
                // then be reached.
                transform.position = Vector3.MoveTowards(transform.position, pos1.position, Time.deltaTime * speed / 2);
                anim.SetBool("isVic", false);
                anim.SetBool("isMove", true);
            }
            else if (transform.position == pos1.position)
            {
                anim.SetBool("isVic", false);
                anim.SetBool("isMove", false);
            }
        }

        if (SelectPet.SLPet.PetI.activeInHierarchy)
        {
            if (transform.position != pos2.position)
            {
                transform.position = Vector3.MoveTowards(transform.position, pos2.position, Time.deltaTime * speed / 2);
                anim.SetBool("isVic", false);
                anim.SetBool("isMove", true);
            }
            else if (transform.position == pos2.position)
            {
                anim.SetBool("isVic", false);
                anim.SetBool("isMove", false);
            }
        }

        // Fire makes pos1 the target and ramps up the speed; otherwise pos2 is the target at the
        // current speed.
        if (InputManager.fire)
        {
            // The step size is equal to speed times frame time.
            if (pos1 != null)
            {

                // Speed moves toward 1.5 by at most the frame time, so going from 1 to 1.5 takes
                // half a second of fire frames; nothing in this class lowers it again.
                speed = Mathf.MoveTowards(speed, 1.5f, Time.deltaTime);

                // Move our position a step closer to the target.
                transform.position = Vector3.MoveTowards(transform.position, pos1.position, Time.deltaTime * speed);


                // A win snaps the pet onto the target and sets isVic, leaving isMove as it was.
                if (InputManager.manager.win)
                {
                    transform.position = pos1.transform.position;
                    anim.SetBool("isVic", true);
                }
                else if (transform.position != pos1.position)
                {
                    anim.SetBool("isVic", false);
                    anim.SetBool("isMove", true);
                }
                else if (transform.position == pos1.position)
                {
                    anim.SetBool("isVic", false);
                    anim.SetBool("isMove", false);
                }
            }





        }
        else
        {
            // The step size is equal to speed times frame time.
            if (pos2 != null)
            {
                // Move our position a step closer to the target.
                transform.position = Vector3.MoveTowards(transform.position, pos2.position, Time.deltaTime * speed);

                if (InputManager.manager.win)
                {
                    transform.position = pos2.transform.position;
                    anim.SetBool("isVic", true);
                }
                else if (transform.position != pos2.position)
                {
                    anim.SetBool("isVic", false);
                    anim.SetBool("isMove", true);
                }
                else if (transform.position == pos2.position)
                {
                    anim.SetBool("isVic", false);
                    anim.SetBool("isMove", false);

                }

            }

        }
        // Face direction
        if (InputManager.fire)
        {
            // Facing uses the same target as the movement; the pet flips only when the target lies
            // on the side it isn't facing, and equal x leaves facing unchanged.
            if (pos1 != null)
            {
                if (transform.position.x < pos1.position.x && !faceRight)
                    flip();
                if (transform.position.x > pos1.position.x && faceRight)
                    flip();
            }
        }
        else
        {


            if (pos2 != null)
            {
                if (transform.position.x < pos2.position.x && !faceRight)
                    flip();
                if (transform.position.x > pos2.position.x && faceRight)
                    flip();
            }
        }
    }



    void flip()
    {

        faceRight = !faceRight;
        // Negating the x scale mirrors the object together with its children.
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

    }
}
