/*
 * Turns this object into a slingshot ball. Pressing on it shows an aiming line, dragging turns the
 * line away from the pointer, and releasing sets the velocity from that drag. Gems it passes
 * through are hidden and counted. Reaching the goal with at least one gem hands the count to
 * UIControll for the clear screen. Every physical collision is counted, and the tenth ends the
 * round through UIControll's fail path.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	private Rigidbody2D rig;
    private Transform myTransform;
	private GameObject line;
    private ParticleSystem particle;
    private bool isPress;
    /// <summary>
    /// Pull vector from the pointer to the ball. It keeps the value from the last Update while
    /// pressed and is zero before any drag.
    /// </summary>
    private Vector2 dir;
    private int countStar;
    private int countCollision;
    public Sprite openGoal;
    private GameObject Goal;

    private void Awake()
    {
        Init();
    }

    private void Start()
    {
        // Looked up in Start, not Awake: in each level list the player comes before the goal, so
        // the goal does not exist yet while this ball's Awake runs inside Instantiate.
        Goal = GameObject.FindGameObjectWithTag("Goal");
    }

    private void Init()
    {
        rig = GetComponent<Rigidbody2D>();
        myTransform = transform;
        // The first child is the aiming line, shown only while the ball is pressed.
        line = transform.GetChild(0).gameObject;

        particle = GetComponent<ParticleSystem>();
        particle.Stop();

        dir = new Vector2();
    }

    private void Update()
    {
        if (isPress)
        {
            Vector3 mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Ball minus pointer, so dragging to the left aims to the right.
            dir.x = myTransform.position.x - mousePoint.x;
            dir.y = myTransform.position.y - mousePoint.y;
            line.transform.right = dir;
        }
    }

    private void OnMouseDown()
    {
        isPress = true;
        line.SetActive(true);
    }

    private void OnMouseUp()
    {
        isPress = false;
        line.SetActive(false);
        // Scaled by 10: a pointer released 1 unit left of the ball gives dir (1, 0) and velocity
        // (10, 0).
        rig.velocity = dir * 10f;
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        if (coli.CompareTag("Gem"))
        {
            coli.gameObject.SetActive(false);
            SoundControll.sound.PlaySound(Clip.Connected);

            countStar++;
            if (countStar >= 1)
            {
                Goal.GetComponent<SpriteRenderer>().sprite = openGoal;
            }
        }
        else if (coli.CompareTag("Goal"))
        {
            // The goal ignores the ball until at least one gem has been collected.
            if (countStar == 0)
            {
                return;
            }
            coli.GetComponent<Animator>().enabled = true;
            rig.velocity = Vector2.zero;
            GetComponent<SpriteRenderer>().enabled = false;

            UIControll.uiControll.countStar = countStar;
            UIControll.uiControll.ShowAdsMissionClear();
            SoundControll.sound.PlaySound(Clip.Hold);
        }
    }

    private void OnCollisionEnter2D(Collision2D coli)
    {
        countCollision++;
        SoundControll.sound.PlaySound(Clip.Collis);
        // The counter never resets within a round, so the tenth hit of any kind fails it.
        if (countCollision >= 10)
        {
            rig.velocity = Vector2.zero;
            GetComponent<SpriteRenderer>().enabled = false;
            particle.Play();
            UIControll.uiControll.ShowAdsFail();
        }
    }
}
