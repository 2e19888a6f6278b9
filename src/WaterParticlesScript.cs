/*
 * Counts water-particle hits on the kitten during a shower and applies their effect on its stats.
 * Once the count reaches 70, it plays the sparkle particles and saves a shine flag keyed by the
 * kitten reference. When no soap is left, it also plays the shake animation once, plays the clean
 * tween, records the shower achievement and may drop an emerald.
 */
using System.Collections;
using UnityEngine;

public class WaterParticlesScript : MonoBehaviour
{
    public ParticleSystem star;

    public ParticleSystem star_head;

    public int count;

    public Animator kitten_animator;

    public KittenCustomizeScript kitten_custo;

    public KittenStatsScript kittenStats;

    public TweenPosition tween_clean;

    private bool shake;

    private void Start()
    {
    }

    private void Update()
    {
        // Because of the isPlaying check, play restarts and the flag is written again whenever the
        // star system has stopped while the count is still 70 or more.
        if (this.count >= 70 && !this.star.isPlaying)
        {
            this.star.Play();
            this.star_head.Play();
            PlayerPrefs.SetInt("shine" + this.kitten_custo.reference, 1);
        }
        // The shake flag is never cleared here, so the shake happens at most once per component
        // lifetime.
        if (this.count >= 70 && !this.shake && SoapScript.count == 0)
        {
            this.shake = true;
            this.kittenStats.take_new_reference();
            this.kitten_animator.CrossFade("shake", 0.3f);
            this.kitten_animator.SetBool("shake", true);
            HFScript.valid_hf(HFScript.list_hf.go_shower);
            this.tween_clean.PlayForward();
            StartCoroutine("stop_shake");
            // The integer Range returns 0 to 99, so values 91 to 99 pass, giving a 9 in 100
            // chance.
            if (UnityEngine.Random.Range(0, 100) > 90)
            {
                EmeraldGiftScript.Create_emerald(new Vector3(0f, 0.2f, -7.5f));
            }
        }
    }

    public void Select_kitten()
    {
        this.kittenStats.take_new_reference();
    }

    /// <summary>
    /// The hit object is deactivated so that each one is counted only once.
    /// </summary>
    private void OnParticleCollision(GameObject other)
    {
        if (other.layer == 15)
        {
            this.kittenStats.my_fur += 200;
            this.kittenStats.my_sleep -= 10;
            this.kittenStats.my_hunger -= 10;
            this.kittenStats.my_poop += 2;
            other.SetActive(false);
            this.count++;
        }
    }

    /// <summary>
    /// The bool is cleared one second after the shake starts, so the animator can leave the shake
    /// state.
    /// </summary>
    private IEnumerator stop_shake()
    {
        yield return new WaitForSeconds(1f);
        kitten_animator.SetBool("shake", false);
    }
}
