/*
 * Moves and animates a 2D character from the horizontal axis and the X and C keys, with public
 * methods that let UI buttons trigger the same attack, jump and stop actions. Facing changes by
 * rotating 180 degrees about a scene object named PivotPoint, and isRight and isLeft track which
 * way it faces.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

    public Button testBtn1;
    public Button testBtn2;

    private Transform pivotPoint;
    private Animator animator;
    private Rigidbody2D playerRig;
    private bool isRight = true;
    private bool isLeft;

    public float JumpValue = 5.0f;

    void Start()
    {
        pivotPoint = GameObject.Find("PivotPoint").GetComponent<Transform>();
        animator = GetComponent<Animator>();
        playerRig = GetComponent<Rigidbody2D>();
    }

	void Update()
    {
        float dir = Input.GetAxis("Horizontal");
        if (dir < 0)
        {
            if (isRight)
            {
                // The flip reverses the local x axis, so the positive local Translate below, with
                // -dir positive here, moves the character left in world space.
                transform.RotateAround(pivotPoint.position, pivotPoint.up, 180);
                isRight = false;
                isLeft = true;
            }
            transform.Translate(new Vector3(-dir, 0, 0) * Time.deltaTime * 5);              
            animator.SetBool("isWalk", true);
        }
        else if (dir == 0)
        {
            animator.SetBool("isWalk",false);
        }
        if (dir>0)
        {
            if (isLeft)
            {
                transform.RotateAround(pivotPoint.position, pivotPoint.up, 180);
                isLeft = false;
                isRight = true;
            }
            transform.Translate(new Vector3(dir, 0, 0) * Time.deltaTime * 5);
            animator.SetBool("isWalk", true);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            animator.SetBool("isAttack",true);
        }
        if (Input.GetKeyUp(KeyCode.X))
        {
            animator.SetBool("isAttack", false);
        }
        
        if (Input.GetKeyDown(KeyCode.C))
        {
            // Replaces the whole velocity, which clears any horizontal rigidbody speed; walking
            // uses Translate and is unaffected.
            playerRig.velocity = new Vector2(0,JumpValue);
            animator.SetBool("isJump", true);
        }
        if (Input.GetKeyUp(KeyCode.C))
        {
            animator.SetBool("isJump",false);
        }
	}

    public void ClickAtk()
    {
        animator.SetBool("isAttack", true);
    }
    public void ClickJump()
    {
        playerRig.velocity = new Vector2(0, JumpValue);
        animator.SetBool("isJump", true);
    }

    public void ClickStop()
    {
        animator.SetBool("isJump", false);
        animator.SetBool("isAttack", false);
    }

    public void left()
    {
        if (isRight)
        {
            transform.RotateAround(pivotPoint.position, pivotPoint.up, 180);
            isRight = false;
            isLeft = true;
        }
        // Moves one frame's worth, 5 units per second times deltaTime, along local x, which after
        // the flip is world left.
        transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 5);
        animator.SetBool("isWalk", true);
    }

    public void right()
    {

    }
}
