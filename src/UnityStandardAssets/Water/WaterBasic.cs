/*
 * Each frame, including in edit mode, scrolls the water by writing _WaveOffset on the shared
 * material from time, WaveSpeed and _WaveScale.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
		[ExecuteInEditMode]
		public class WaterBasic : MonoBehaviour 
		{
				void Update () 
				{
						Renderer renderer 		= GetComponent<Renderer> ();
						
						if (!renderer)
								return;
						
						// The shared material is changed, so every renderer using it moves
						// together.
						Material material 		= renderer.sharedMaterial;

						if (!material)
								return;												

						Vector4 waveSpeed		= material.GetVector ("WaveSpeed");
						float waveScale			= material.GetFloat ("_WaveScale");
						// t grows by 1 every 20 seconds.
						float t					= (Time.time/20.0f);

						Vector4 offset4			= waveSpeed * (t * waveScale);
						
						// Repeat wraps each component into 0 to 1, so 2.3 becomes 0.3 and the
						// offset never grows without limit.
						Vector4 offsetClamped = new Vector4 (
								Mathf.Repeat (offset4.x, 1.0f), 
								Mathf.Repeat (offset4.y, 1.0f),
								Mathf.Repeat (offset4.z, 1.0f),
								Mathf.Repeat (offset4.w, 1.0f));

						material.SetVector("_WaveOffset", offsetClamped);
				}
		}
}
