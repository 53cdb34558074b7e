/*
 * Pulls the particles of its ParticleSystem toward a target. The target becomes the custom
 * simulation space, so that space's origin is the target's position. Each frame every live
 * particle moves a random fraction of the way toward that origin.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParMove : MonoBehaviour
{

    public Transform target;
    public float maxSpeed;
    public float minSpeed;

    private float speed = 0.1f;
    private ParticleSystem par;
    private ParticleSystem.Particle[] arrPar;
    private int arrCount;


    void Awake()
    {
        par = GetComponent<ParticleSystem>();
        // The buffer holds maxParticles entries so GetParticles can return every live particle.
        arrPar = new ParticleSystem.Particle[par.main.maxParticles];
        Play(target);
    }

    void Update()
    {
        if (target && par && par.isPlaying)
        {
            arrCount = par.GetParticles(arrPar);
            Vector3 pos = Vector3.zero;
            for (int i = 0; i < arrCount; ++i)
            {
                speed = Random.Range(maxSpeed, minSpeed);
                arrPar[i].position = Vector3.Lerp(arrPar[i].position, pos, speed);
            }

            // Writes back only the arrCount particles that were read.
            par.SetParticles(arrPar, arrCount);
        }
    }

    public void Play()
    {
        if (par.isStopped) par.Play();
    }

    public void SetTarget(Transform transform)
    {
        target = transform;
        var main = this.par.main;
        main.simulationSpace = ParticleSystemSimulationSpace.Custom;
        main.customSimulationSpace = transform;
    }

    public void Play(Transform transform)
    {
        SetTarget(transform);
        Play();
    }
}
