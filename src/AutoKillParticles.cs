using UnityEngine;

/// <summary>
/// Destroys its object once the optional timer runs out or every child particle system has stopped.
/// </summary>
public class AutoKillParticles : MonoBehaviour {
	ParticleSystem[] Particles;
	float? Duration;
		
	public void SetDuration(float duration) {
		Duration = duration;
	}
	
	public void Stop() {
		if(Particles != null && Particles.Length > 0) {
			// We stop every particle emitter and let it cleanup
			foreach(var particle in Particles) {
				particle.Stop();
			}
		}
	}

	void Awake () {
		// Child systems are gathered once, so ones added later are not tracked.
		Particles = GetComponentsInChildren<ParticleSystem>();
	}

	void Update () {
		if(Duration != null) {
			Duration -= UnityEngine.Time.deltaTime;
			// If the timer has expired then we do our duty and kill the particles
			if(Duration <= 0f) {
				UnityEngine.Object.DestroyObject(gameObject);
			}
		}
		// Checks to see if all the particle systems are done (shoot and forget style)
		// kills the game object afterwards
		foreach(var particle in Particles) {
			// Any system still playing keeps the object alive for this frame.
			if(particle.isPlaying) return;
		}
		UnityEngine.Object.DestroyObject(gameObject);
		return;
	}
}
