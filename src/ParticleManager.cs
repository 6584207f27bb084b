using UnityEngine;

/// <summary>
/// Plays the eat particle where something was eaten.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public static ParticleManager instance;
    public ParticleSystem eatParticle;

    void Awake()
    {
        instance = this;
    }

    public void PlayParticle(Vector3 position)
    {
        eatParticle.transform.position = position;
        eatParticle.Play();
    }
}
