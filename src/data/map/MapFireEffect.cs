/*
 * Fire effect whose smoke particle systems are restarted as one-shot runs fitted to the time left
 * on a burning city, remembering the attack time it was fitted for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.data.map
{
    public class MapFireEffect : MapEffect
    {
        public ParticleSystem             SmokeEffectMain;
        public List<ParticleSystem>       SmokeEffectParticles = new List<ParticleSystem>();

        public int                        lastAttackTime;


        public void correctEffectTime(int timeLeft, int lastAttackTime)
        {
            // Above 90 left this is 90; otherwise it is 90 − (150 − timeLeft), so timeLeft 80
            // gives 20. It is the lower bound for each small cloud's random duration.
            float totalTime = timeLeft > MapHelper.MAP_CITY_SMOKE_MINIMAL_LIFETIME ? MapHelper.MAP_CITY_SMOKE_MINIMAL_LIFETIME : MapHelper.MAP_CITY_SMOKE_MINIMAL_LIFETIME - (MapHelper.MAP_CITY_SMOKE_LIFETIME - timeLeft);

            // Main cloud effect correction
            SmokeEffectMain.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            var mainEffectSettings = SmokeEffectMain.main;
            mainEffectSettings.loop     = false;
            mainEffectSettings.duration = timeLeft - MapHelper.SMOKE_FADE_OUT_DELAY;
            SmokeEffectMain.Play();

            // Small clouds
            foreach (ParticleSystem particle in SmokeEffectParticles)
            {
                particle.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);

                var effectSettings = particle.main;
                effectSettings.loop = false;

                System.Random rnd = new System.Random();
                ParticleSystem.MinMaxCurve startDelay = effectSettings.startDelay;
                // With more than 90 left, each small cloud starts after 1, 2 or 3 seconds, since
                // Next excludes its upper bound; otherwise it starts at once.
                startDelay.constant        = timeLeft > MapHelper.MAP_CITY_SMOKE_MINIMAL_LIFETIME ? rnd.Next(MapHelper.MAP_CITY_SMOKE_MIN_DELAY, MapHelper.MAP_CITY_SMOKE_MAX_DELAY) : 0;
                effectSettings.startDelay  = startDelay;
                // Duration is drawn from totalTime up to timeLeft − 1, minus the delay; timeLeft
                // 120 with delay 2 gives 88 to 117.
                effectSettings.duration    = rnd.Next((int) totalTime, timeLeft) - startDelay.constant;

                particle.Play();
            }

            this.lastAttackTime = lastAttackTime;
        }
    }
}
