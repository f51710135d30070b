/*
 * Builds a projected character shadow. A hidden GameObject carries an orthographic camera and a
 * Projector. The camera renders the caster layers into a render texture with a replacement shader:
 * casters come out in a flat grey on a white background. The Projector then multiplies that
 * texture onto the receiver layers. OnEnable builds everything, aims it along the "MainLight"
 * tagged light and sizes it from extentsPostion. LateUpdate keeps it centred on centerPosition,
 * and OnDisable destroys what OnEnable created.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterShadowTest: MonoBehaviour{
	/// <summary>
	/// Replacement shader source that paints every caster pixel in the global _ShadowLightness
	/// colour, with culling and depth writes off.
	/// </summary>
	static string shadowMatString = "Shader \"Hidden/ShadowMat\" {\r\n\t\t\tProperties {\r\n\t\t\t\t_ShadowLightness (\"_ShadowLightness\", Color) = (0,0,0,0)\r\n\t\t\t}\r\n\t\t\tSubShader {\r\n\t\t\t\tPass {\r\n\t\t\t\t\tCull Off ZWrite Off\r\n\t\t\t\t\tColor [_ShadowLightness]\r\n\t\t\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t\tFallback off\r\n\t\t}";
	/// <summary>
	/// Projector shader that multiplies the receiver by the shadow texture (Blend DstColor Zero),
	/// faded through _FalloffTex along the projector's depth, with a depth offset of -4 against
	/// z-fighting.
	/// </summary>
	static string projectorMatString = "\tShader \"Hidden/ShadowProjectorMultiply\" { \r\n\tProperties {\r\n\t\t_ShadowTex (\"Cookie\", 2D) = \"white\" { TexGen ObjectLinear }\r\n\t\t_FalloffTex (\"FallOff\", 2D) = \"white\" { TexGen ObjectLinear\t}\r\n\t}\r\n\tSubshader {\r\n\t\tPass {\r\n\t\t\tZWrite off\r\n\t\t\tOffset -4, -4\r\n\t\t\tFog { Color (1, 1, 1) }\r\n\t\t\tColorMask RGB\r\n\t\t\tBlend DstColor Zero\r\n\t\t\tSetTexture [_ShadowTex] {\r\n\t\t\t\tcombine texture, ONE - texture\r\n\t\t\t\tMatrix [_Projector]\r\n\t\t\t}\r\n\t\t\tSetTexture [_FalloffTex] { \r\n\t\t\t\tconstantColor (1,1,1,0)\r\n\t\t\t\tcombine previous lerp (texture) constant\r\n\t\t\t\tMatrix [_ProjectorClip]\r\n\t\t\t}\r\n\t\t}\r\n\t}\r\n}";
	/// <summary>
	/// The same projector shader without the falloff stage and with a smaller depth offset of -1;
	/// it is used when falloffTex is null.
	/// </summary>
	static string projectorMatNoFallOffString = "\tShader \"Hidden/ShadowProjectorMultiply\" { \r\n\tProperties {\r\n\t\t_ShadowTex (\"Cookie\", 2D) = \"white\" { TexGen ObjectLinear }\r\n\t\t_FalloffTex (\"FallOff\", 2D) = \"white\" { TexGen ObjectLinear\t}\r\n\t}\r\n\tSubshader {\r\n\t\tPass {\r\n\t\t\tZWrite off\r\n\t\t\tOffset -1, -1\r\n\t\t\tFog { Color (1, 1, 1) }\r\n\t\t\tColorMask RGB\r\n\t\t\tBlend DstColor Zero\r\n\t\t\tSetTexture [_ShadowTex] {\r\n\t\t\t\tcombine texture, ONE - texture\r\n\t\t\t\tMatrix [_Projector]\r\n\t\t\t}\r\n\t\t}\r\n\t}\r\n}";
	
	/// <summary>
	/// Read only by GetAllRendereBounds; OnDisable clears it.
	/// </summary>
	public List<Renderer> mRenderList = new List<Renderer>();
	
	//center and extentsPostion which each character offset from its center.
	public Transform centerPosition;
	private Vector3 centerPos;
	/// <summary>
	/// Its largest component becomes the orthographic size of both the shadow camera and the
	/// projector.
	/// </summary>
	public Vector3 extentsPostion;//using different extents for each distinct character;
	
	/// <summary>
	/// Clamped to 0..1 in OnEnable and used as the grey level of the shadow. With no falloff, 0.3
	/// multiplies shadowed receiver pixels by 0.3.
	/// </summary>
	public float lightNess=0.3f;
	public Material m_ShadowMaterial;
	public Material m_ProjectorMaterial;
	public Material m_ProjectorNoFallOffMaterial;
	
	/// <summary>
	/// Built lazily from the source string on first access. HideAndDontSave keeps the material and
	/// shader out of the hierarchy and out of saved scenes.
	/// </summary>
	Material shadowMaterial {
		get {
			if (m_ShadowMaterial == null) {
				m_ShadowMaterial = new Material (shadowMatString);
				m_ShadowMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
				m_ShadowMaterial.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_ShadowMaterial;
		}
	}
	
	Material projectorMaterial {
		get {
			if (m_ProjectorMaterial == null)
			{
				m_ProjectorMaterial = new Material(projectorMatString);
				m_ProjectorMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
				m_ProjectorMaterial.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_ProjectorMaterial;
		}
	}
	
	Material projectorNoFallOffMaterial {
		get {
			if (m_ProjectorNoFallOffMaterial == null){
				m_ProjectorNoFallOffMaterial = new Material(projectorMatNoFallOffString);
				m_ProjectorNoFallOffMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
				m_ProjectorNoFallOffMaterial.hideFlags = HideFlags.HideAndDontSave;
			}
			
			return m_ProjectorNoFallOffMaterial;
		}
	}
	
	//using Max and Min methods to get all renderers [visible]
	bool GetAllRendereBounds(out Vector3 center,out Vector3 extents){
		
		int renderListCount=mRenderList.Count;
		bool  hasValide=false;
		// Seeded inverted, so the first valid renderer replaces every seed.
		float mMaxX = float.MinValue,
		mMaxY = float.MinValue,
		mMaxZ = float.MinValue,
		mMinX = float.MaxValue,
		mMinY = float.MaxValue,
		mMinZ = float.MaxValue;
		for (int i=0;i<renderListCount;i++){
			Renderer _renderer =mRenderList[i];
			if(null !=_renderer){
				Bounds _bounds=_renderer.bounds;
				Vector3 centerPos=_bounds.center;
				Vector3 _extents=_bounds.extents;
				//min
				float MinXA=centerPos.x-_extents.x;
				if(mMinX>MinXA)
				{
					mMinX=MinXA;
				}
				float MaxXA=centerPos.x+_extents.x;
				if(mMaxX<MaxXA)
				{
					mMaxX=MaxXA;
				}
				
				float MinYA=centerPos.y-_extents.y;
				if(mMinY>MinYA)
				{
					mMinY=MinYA;
				}
				float MaxYA=centerPos.y+_extents.y;
				if(mMaxY<MaxYA)
				{
					mMaxY=MaxYA;
				}
				
				
				float MaxZA=centerPos.z+_extents.z;
				if(mMaxZ<MaxZA)
				{
					mMaxZ=MaxZA;
				}
				float MinZA=centerPos.z-_extents.z;
				if(mMinZ>MinZA)
				{
					mMinZ=MinZA;
				}
				hasValide=true;
			}
		}
		center.x = 0.5f*(mMaxX+mMinX);
		center.y = 0.5f*(mMaxY+mMinY);
		center.z = 0.5f*(mMaxZ+mMinZ);
		
		// Uses the full span (max - min) rather than half of it, so the box is three times the
		// half-extent of the union.
		extents.x=1.5f*(mMaxX-mMinX);
		extents.y=1.5f*(mMaxY-mMinY);
		extents.z=1.5f*(mMaxZ-mMinZ);
		return hasValide;
	}
	
	
	RenderTexture mShadowmap;
	public Camera mShadowCamera;
	public Projector mShowProjector;
	public Transform mShowProjectorTrans;
	public Shader mShowShader;
	
	void OnEnable (){
		GameObject tempGameObject=null;
		// A tagged light found here overrides any lightTrans set in the inspector; if none is
		// found, the inspector value is kept.
		if(tempGameObject = GameObject.FindWithTag("MainLight")){
			lightTrans = tempGameObject.transform;
		}
		// Shadows need both a light and at least one caster layer; the default caster mask of 0
		// disables the script until it is set.
		if (!lightTrans || (int)shadowCasterLayer == 0){
			Debug.Log("No shadow caster layer assigned! Disabling CharacterShadow script");
			enabled = false;
			return;
		}
		// Removes the caster layers from the receivers so characters do not receive their own
		// shadow. For example, receivers -1 (all layers) and casters on layer 8 leave every layer
		// except 8.
		shadowReceiverLayer = ( int)shadowReceiverLayer & ~shadowCasterLayer;
		
		mShadowmap = new RenderTexture(textureSize, textureSize, 0);
		// The 16-bit format is used only when the device supports it; otherwise the default format
		// is kept.
		if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGB1555)){
			mShadowmap.format = RenderTextureFormat.ARGB1555;
		}
		mShadowmap.hideFlags = HideFlags.HideAndDontSave;
		mShadowmap.name = " _Shadowmap";
		mShadowmap.useMipMap = false;	
		
		
		
		//show shadow projectir .
		GameObject showProjectorGameObject = new GameObject("_ShadowProjector");
		showProjectorGameObject.hideFlags = HideFlags.HideAndDontSave;
		mShowProjectorTrans = showProjectorGameObject.transform;
		mShowProjectorTrans.localRotation = Quaternion.AngleAxis(90,Vector3.right);
		mShowShader = shadowMaterial.shader;
		
		
		// The camera and projector share one transform, so the texture the camera renders lines up
		// exactly with the area the projector covers.
		mShadowCamera =showProjectorGameObject.AddComponent<Camera> ();
		// A white clear colour means areas with no caster multiply the receiver by 1 and stay
		// unchanged.
		mShadowCamera.clearFlags = CameraClearFlags.Color;
		mShadowCamera.backgroundColor = Color.white;
		mShadowCamera.cullingMask = shadowCasterLayer;
		mShadowCamera.orthographic = true;
		mShadowCamera.aspect = 1.0f;
		mShadowCamera.renderingPath = RenderingPath.VertexLit;
		mShadowCamera.targetTexture = mShadowmap;
		if (isUsedBlur) {
			mShadowCamera.gameObject.AddComponent<ShadowBlur>();
		}
		//shadow camera use our internal shadow shader :) 
		mShadowCamera.SetReplacementShader(mShowShader, null);
		
		//show projector and show ...
		Material pm = falloffTex == null ? projectorNoFallOffMaterial : projectorMaterial;
		pm.shader.hideFlags = HideFlags.HideAndDontSave;
		pm.hideFlags = HideFlags.HideAndDontSave;
		pm.SetTexture("_ShadowTex", mShadowmap);
		if (falloffTex != null)
			pm.SetTexture("_FalloffTex", falloffTex);
		
		mShowProjector = showProjectorGameObject.AddComponent<Projector>();
		mShowProjector.orthographic = true;
		// The projector skips every layer that is not a receiver.
		mShowProjector.ignoreLayers = ~shadowReceiverLayer;
		mShowProjector.material = pm;
		
		// To get it all
		Vector3 tempExtents=extentsPostion;
		// orthSize is the largest extent component; for example, (1, 2.5, 1.5) gives 2.5.
		float orthSize=tempExtents.x;
		if(orthSize<tempExtents.y)
		{
			orthSize=tempExtents.y;
		}
		if(orthSize<tempExtents.z)
		{
			orthSize=tempExtents.z;
		}
		// update the rotations on both
		if (lightTrans)
			mShowProjectorTrans.rotation = lightTrans.rotation;
		
		// Now set the camera and its projector
		mShadowCamera.orthographicSize = orthSize;
		// A negative near plane captures casters on both sides of the camera origin along the
		// light direction, from -orthSize to +orthSize.
		mShadowCamera.nearClipPlane = -orthSize;
		mShadowCamera.farClipPlane = orthSize;
		
		
		
		mShowProjector.orthoGraphicSize = orthSize;
		// The projection starts 20% of orthSize behind the centre and reaches castingDistance
		// beyond that. For example, orthSize 2.5 and castingDistance 10 give a near plane of -0.5
		// and a far plane of 9.5.
		mShowProjector.nearClipPlane = -orthSize*0.2f;
		mShowProjector.farClipPlane = mShowProjector.nearClipPlane + castingDistance;
		
		lightNess = Mathf.Clamp01( lightNess );
		// The global colour is set only when the clamped value differs from the cached one.
		// mLightNess starts at 0, so a lightNess of 0 on the first enable skips the call.
		if (lightNess != mLightNess){
			mLightNess = lightNess;
			Shader.SetGlobalColor ("_ShadowLightness" , new Color( mLightNess,mLightNess,mLightNess,0) );
		}
	}
	void LateUpdate (){
		// Runs after character movement so the shadow follows this frame's position. Only the
		// position changes; the rotation stays as OnEnable set it. centerPosition must be
		// assigned.
		mShowProjectorTrans.position = centerPosition.position;
	}
	
	public bool isUsedBlur;
	/// <summary>
	/// Tears down the objects OnEnable built, so each enable builds fresh ones. The cached
	/// materials are kept and reused.
	/// </summary>
	void OnDisable (){
		mRenderList.Clear();
		if(mShowProjectorTrans != null) {
			mShowProjectorTrans.parent = null;
			DestroyImmediate(mShowProjectorTrans.gameObject);		
		}
		mShowProjectorTrans = null;
		DestroyImmediate( mShadowCamera );
		mShadowCamera = null;
		DestroyImmediate( mShowProjector );
		mShowProjector = null;
		if( mShadowmap != null)
			DestroyImmediate (mShadowmap);
		mShadowmap = null;
	}
	
	public LayerMask shadowCasterLayer = 0;
	/// <summary>
	/// -1 selects every layer; OnEnable then removes the caster layers.
	/// </summary>
	public LayerMask shadowReceiverLayer = -1;
	private float mLightNess;
	public Transform lightTrans;
	public float castingDistance=10f;
	public int textureSize = 512;
	/// <summary>
	/// When null, the projector uses the material without the falloff stage.
	/// </summary>
	public Texture falloffTex = null;
	
}
