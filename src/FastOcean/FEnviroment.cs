using UnityEngine;
using System;

namespace FastOcean{
	/// <summary>
	/// Serializable so Unity shows and saves these fields in the inspector; the Range attributes
	/// clamp only inspector sliders, not values assigned from code.
	/// </summary>
	[Serializable]
	public class FEnvParameters{
		public Light sunLight;
		public eFBlendMode blendMode ;
		public eFUnderWaterMode underWaterMode;
		public Texture2D distortMap;
		public Shader underWaterShader;
		public Mesh underButtom;
		public Transform trailer;//trail source

		[Range(0.1f,1)]
		public float underDepth = 1f;//under water visible depth, unit is (m)
		public float depthFade = 250f; //under water fade by depth
		public float surfaceFade = 200f;//under water fade by surface
		public Color underColor = new Color(0, 0.31f, 0.52f, 1f);//under water fog color
		public Color underAmb = new Color(0.72f, 0.74f, 0.835f, 1f);//under water fog amb
		[Range(0, 0.1f)]
		public float distortMag = 0.01f;
		public float distortFrq = 200;

		/// <summary>
		/// Slider keeps the skirt between 2 and 16 metres of extra underwater mesh.
		/// </summary>
		[Range(2,16)]
		public int skirt = 4;//underwater mesh exten (m)
		[Range(256, 1024)]
		public int trailMapSize = 512;//trail map size
		[Range(0.01f, 1)]
		public float trailMapScale = 0.2f;//trail map scale
		public float trailMapFade = 10;//trail map fade speed
		public float trailIntensity = 1;//force applied to wave by trail
		public bool shadowEnabled = true;
		public eFSDQuality shadowQuality = eFSDQuality.Medium;
		public float shadowDistance = 7f;
		public float shadowStrength = 0.9f;
		public float shadowFade = 0.9f;
	}
	[Serializable]
	public class FShaderPack{
		public Shader fade;//fade shader
		public Shader blur;//blur shader
		public Shader blurLinear;//blur linear shader
		public Shader cull;//cull point to shadow map
		public Shader shadow;//blur shadow map
		public Shader clear;//clear
		public Shader initspectrum;//cs kernel to initialize spectrum
		public Shader spectrum;//cs kernel to animate spectrum
		public Shader wtable;//cs kernel to generate displacement and normal map
		public Shader fourier;//cs kernel to light spectrum
	}
	/// <summary>
	/// Each value is a Unity layer index and must lie in 0 to 31; the default UI layer 5 is Unity's
	/// built-in UI layer.
	/// </summary>
	[Serializable]
	public class FLayerDefinition{
		public int transparentlayer = 1;//rendering layer
		public int waterlayer = 4;//rendering layer to collect for reflection/refraction 
		public int uilayer = 5;//rendering layer
		public int traillayer = 6;//trail	
		public int terrainlayer = 7;//terrain
		public int shadowlayer = 30;//rendering layer for under water shadow volume	  
	}

}
