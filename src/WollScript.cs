/*
 * Runs a keep-it-up game: swiping across the ball pushes it, each hit adds a point, and touching
 * "bot" resets the score. A press in Update records the raycast start point. Each frame while
 * held, current_touch tracks the pointer until the ray hits this collider. The touch flag then
 * hands over to FixedUpdate, which applies the physics push and clears the drag. Three lives are
 * lost only on falls after more than three hits, and the last one opens the score panel.
 */
using System;
using System.Collections;
using UnityEngine;

public class WollScript : MonoBehaviour
{
    public float power = 200f;

    /// <summary>
    /// Lives left. It is shown as "x" plus the count and ends the game when it reaches zero.
    /// </summary>
    private int nbr_life = 3;

    public GUIText text_debug;

    private int score;

    public UILabel label_score;

    public UILabel label_life;

    public PanelScoreScript panel_score;

    public GameObject panel_game_go;

    private bool woll_was_touch;

    /// <summary>
    /// Vector3.zero marks that no drag is in progress, so Update only tracks the pointer while this
    /// holds a real hit point.
    /// </summary>
    private Vector3 start_position;

    private Vector3 current_position;

    public float max_velocity = 8f;

    public UISprite sprite_tuto;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            start_touch();
        }
        if (Input.GetButtonUp("Fire1") && !woll_was_touch)
        {
            start_position = Vector3.zero;
        }
        if (start_position != Vector3.zero && !woll_was_touch)
        {
            current_touch();
        }
    }

    /// <summary>
    /// Forces are applied here rather than in Update so they run on the physics step. Clearing
    /// start_position afterwards makes the next push need a new press.
    /// </summary>
    private void FixedUpdate()
    {
        if (woll_was_touch)
        {
            woll_is_touch();
            start_position = Vector3.zero;
            woll_was_touch = false;
        }
    }

    private void start_touch()
    {
        // Only colliders in this layer mask are hit by the 200-unit ray.
        LayerMask layerMask = 256;
        RaycastHit hitInfo;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo, 200f, layerMask))
        {
            start_position = hitInfo.point;
        }
    }

    private void current_touch()
    {
        LayerMask layerMask = 256;
        RaycastHit hitInfo;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo, 200f, layerMask))
        {
            // A hit on any other masked collider only updates current_position, so the swipe keeps
            // tracking until the pointer crosses the ball.
            if (hitInfo.collider == GetComponent<Collider>())
            {
                instant_hide_tuto();
                this.score++;
                update_score();
                woll_was_touch = true;
            }
            current_position = hitInfo.point;
        }
    }

    private void woll_is_touch()
    {
        Vector3 localVelocity = base.transform.InverseTransformDirection(base.GetComponent<Rigidbody>().velocity);
        // A push is skipped while the ball is faster than max_velocity.
        if (base.GetComponent<Rigidbody>().velocity.magnitude < max_velocity)
        {
            Vector3 swipe = current_position - start_position;
            Debug.Log(swipe);
            // Weak upward swipes are replaced by a small lift with random sideways drift.
            // Otherwise, x under 0.1 either way is zeroed, and x beyond ±0.5 is clamped.
            if (swipe.y < 0.1f)
            {
                swipe = new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), 0.2f, swipe.z);
            }
            else if (swipe.x < 0.1f && swipe.x > -0.1f)
            {
                swipe = new Vector3(0f, swipe.y, swipe.z);
            }
            else if (swipe.x > 0.5f)
            {
                swipe = new Vector3(0.5f, swipe.y, swipe.z);
            }
            else if (swipe.x < -0.5f)
            {
                swipe = new Vector3(-0.5f, swipe.y, swipe.z);
            }
            // Strength grows with swipe length. For a swipe of (0.3, 0.4, 0), the magnitude is 0.5
            // and the factor is 1.1. At power 200 this gives (132, 176, 0).
            base.GetComponent<Rigidbody>().AddForceAtPosition(swipe.normalized * power * (1f + swipe.magnitude / 5f), base.transform.position);
            base.GetComponent<Rigidbody>().AddTorque(Vector3.Cross(localVelocity, base.transform.position) * power);
        }
    }

    private void OnCollisionEnter(Collision collide)
    {
        if (collide.gameObject.name == "bot")
        {
            // Early falls at a score of 3 or less cost no life.
            if (this.score > 3)
            {
                this.nbr_life--;
                if (this.nbr_life == 0)
                {
                    NGUITools.SetActive(panel_game_go, false);
                    // The second argument uses integer division, so a score of 7 passes 3.
                    this.panel_score.aff(this.score, this.score / 2);
                }
                update_life();
            }
            this.score = 0;
            update_score();
        }
    }

    private void update_score()
    {
        this.label_score.text = "Score : " + this.score;
    }

    private void update_life()
    {
        this.label_life.text = "x" + this.nbr_life;
    }

    /// <summary>
    /// The tutorial is started by name so that instant_hide_tuto can stop it with the same string.
    /// </summary>
    public void hide_tuto()
    {
        StartCoroutine("show_tuto");
    }

    private void instant_hide_tuto()
    {
        StopCoroutine("show_tuto");
        this.sprite_tuto.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the hint after 0.3 s, then after 2 more seconds shows it again and replays its tween
    /// from the start.
    /// </summary>
    private IEnumerator show_tuto()
    {
        yield return new WaitForSeconds(0.3f);
        this.sprite_tuto.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        this.sprite_tuto.gameObject.SetActive(true);
        sprite_tuto.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        sprite_tuto.gameObject.GetComponent<TweenPosition>().PlayForward();
    }
}
