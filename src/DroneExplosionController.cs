using UnityEngine;

/// <summary>
/// On a child of the drone. explode() hides the wings, shows the explosion where the drone is and
/// hands on to LevellFail, which plays the blast and opens the fail panel.
/// </summary>
public class DroneExplosionController : MonoBehaviour
{
    public void explode()
    {
        GamePlayReference game_play_reference = this.gameObject.GetComponentInParent<GamePlayReference>();
        LevellFail level_fail = this.gameObject.GetComponentInParent<LevellFail>();
        for (int a = 0; a < game_play_reference.wings.Length; a++)
        {
            game_play_reference.wings[a].SetActive(false);
        }
        game_play_reference.explosion_particles.transform.position = level_fail.transform.position;
        game_play_reference.explosion_particles.SetActive(true);
        level_fail.blastSound();
    }
}
