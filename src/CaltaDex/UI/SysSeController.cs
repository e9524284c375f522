/*
 * System sound-effect controller: Initialize logs after base initialization, and Setup adds one
 * AudioSource as soundSource.
 */
using UnityEngine;

namespace CaltaDex.UI
{
    public class SysSeController : AudioControllerBase
    {
        public override void Initialize()
        {
            base.Initialize();
            Debug.Log("SysSeControllerInit");
        }

        public override void Setup()
        {
            soundSource = gameObject.AddComponent<AudioSource>();
        }
    }
}
