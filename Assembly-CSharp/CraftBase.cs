/*
 * Builds and runs one car on top of CraftObject. The constructor picks a physics setup by phsType,
 * attaches a Rigidbody and an mCarAi physics object, then wires up the controller, collider
 * behaviour, notification, speed-up multipliers, skid marks and the renderer lists. Each frame,
 * Update passes controller input into mCarAi and then advances the lens, skid marks, wheels,
 * no-collision ("shadow") timer, sounds, reflection, blinking and freeze timeout. SetCanCollision
 * and UpdateShadowSet share mCanCollision and mNoCollisionTimePass. FreezeCar, UpdateInvincible
 * and MeltCar share the mInvincible and mFreeze timers. Update, SetPosition and
 * ResetDirection(Quaternion) need mController and mCarAi to be set.
 */
using System;
using UnityEngine;
using CarPhy;

[Serializable]
public class CraftBase : CraftObject{
	
	/// <summary>
	/// Only PLAYER and LOCAL_MULTIPLAYER create mCarAi. Any other phsType leaves it null, and the
	/// notify setup later in this constructor then skips it.
	/// </summary>
	protected CraftBase(Transform tranform, CraftData craftData, int phsType) : base(tranform, craftData){
		// CreateController is virtual and runs before any branch, so a subclass override runs here
		// before the subclass constructor body. The result is used by InitTarget below and by
		// Update.
		mController = CreateController();
		// In the PLAYER branch, Rigidbody settings are applied only to a newly added component; an
		// existing Rigidbody keeps its own settings. FreezeAll with gravity off keeps Unity's
		// solver from moving or turning the body.
		if(phsType == (int)ECAR_PHYSICS_TYPE.PLAYER) {
			Rigidbody rb = tranform.gameObject.GetComponent<Rigidbody>();
			if (!rb) {
				rb = tranform.gameObject.AddComponent<Rigidbody>();
				rb.mass = 1;
				rb.drag = 0;
				rb.angularDrag = 0;
				rb.useGravity = false;
				rb.isKinematic = false;
				rb.interpolation = RigidbodyInterpolation.Interpolate;
				rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
				rb.constraints = RigidbodyConstraints.FreezeAll;			
			}

			mLensCtrl = new LensFlareCtrl();
			mLensCtrl.CreateCtrl(GetNative());


			GameObject controllerNode = ObjectLoader.LoadGameObject("CarController/Controller");
			if( controllerNode == null )
			{
				DebugLog.Error("Missing Controller");
			}
			// Places the loaded controller prefab under the car node at zero local offset, renamed
			// "Controller".
			controllerNode.transform.parent = GetCarNode();
			controllerNode.name = "Controller";
			controllerNode.transform.localPosition = Vector3.zero;
			
			SetCenterOffset(MIN_ENGINE_PITCH);
			
			// Wheels, the CarCPPlayer physics object, the engine sound type and the sound objects
			// are built only in this branch, so other car types have no sounds until
			// SetCraftSound(true) is called.
			mCarWheel = new CarWheel(this);
			
			mCarAi = new CarCPPlayer(tranform, rb);
			
			SetupEngine(craftData);
			
			CreateSound();
		}
		else if (phsType == (int)ECAR_PHYSICS_TYPE.LOCAL_MULTIPLAYER) {
			
			// Unlike the PLAYER branch, this branch overwrites every Rigidbody setting, even on a
			// component that already exists.
			Rigidbody rb = tranform.gameObject.GetComponent<Rigidbody>();
			if (!rb) rb = tranform.gameObject.AddComponent<Rigidbody>();
			rb.mass = 1;
			rb.drag = 0;
			rb.angularDrag = 0;
			rb.useGravity = false;
			rb.isKinematic = false;
			rb.interpolation = RigidbodyInterpolation.Interpolate;
			rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
			rb.constraints = RigidbodyConstraints.FreezeAll;
			
			//Update By CarPhy StandAlone VS Local
			mCarAi = new CarCPAI(tranform, rb);

			// The marker effect is optional. When it loads, it is parented to the native transform
			// 3.5 units above its origin in local space.
			GameObject effectPoint = ObjectLoader.LoadGameObject("Effect/Race/CarPoint/CarPoint");
			if (effectPoint != null)
			{
				effectPoint.transform.parent = GetNative();
				effectPoint.transform.localPosition = new Vector3(0, 3.5f, 0);
				effectPoint.transform.localRotation = Quaternion.identity;
			}
		}
		
		// Runs for every phsType, because CreateController ran before the branches.
		if(mController != null)
			mController.InitTarget();
		
		// CraftBehaviour is attached only when a BoxCollider exists somewhere below the car.
		// Initialize is called only on a freshly added component; an existing one is left as
		// found.
		BoxCollider bc = (BoxCollider)tranform.gameObject.GetComponentInChildren<BoxCollider>();
		if(bc != null)
		{
			mCarftBehaviour = tranform.gameObject.GetComponent<CraftBehaviour>();
			if(mCarftBehaviour == null)
			{
				mCarftBehaviour = tranform.gameObject.AddComponent<CraftBehaviour>();
				mCarftBehaviour.Initialize(this);
			}
		}
		else
			Debug.Log("Missing Collider " + tranform.name);
		
		//ai notification
		mCarPhyNotify = new CarPhyNotify();
		mCarPhyNotify.Initialize(this);
		// This runs for every car. Ordering matters: mCarAi, when set, is assigned by one of the
		// physics branches above.
		if(mCarAi != null)
			mCarAi.SetNotify(mCarPhyNotify);
		
		// Returns early when mCarAi is null, so only the two physics branches get skill-based
		// speed-up multipliers.
		SetupCarSpeedupMul();
		
		mTailUnit = new TailUnit();
		// Inactive children are excluded (false). This array is what UpdateInvincible blinks and
		// MeltCar re-enables.
		mCarRenderer = tranform.GetComponentsInChildren<Renderer>(false);
		
		// Passes the current flag through the setter; when it is false, this deletes the WeiYan
		// effect.
		SetCraftEffect(mPlayCraftEffect);
		
		// Must run before OnTagChange, UpdateReflection or the shadow colour code, which all read
		// mCarBodyRenderer.
		FindBodyRenderer();
	}

	public virtual bool IsEnable(){
		return mEnable;
	}

	/// <summary>
	/// Disabling hides the feature; Update returns at once while mEnable is false.
	/// </summary>
	public virtual void SetEnable(bool enable){
		mEnable = enable;
		if( !mEnable  )
			ShowFeature(false);
	}
	
	/// <summary>
	/// Showing drift loads the skidmark prefab into mTailUnit; hiding it terminates the unit.
	/// </summary>
	public virtual void SetShowDrift(bool show){
		mTailUnit.SetShowDrift(show);
		if(show)
			mTailUnit.Initialize("Effect/Craft/Skidmarks/Skidmarks", this);
		else
			mTailUnit.Terminate();
	}

	
	/// <summary>
	/// Only the host's car reacts. The "SuiDao" tag uses environment entry 1001, suspends weather
	/// effects and sets the lens to SuiDao. Any other tag uses entry 1002, resumes weather and sets
	/// the lens to Normal. Both paths seed the reflection data with the body's current
	/// _ReflectColor and refresh the cubemap.
	/// </summary>
	public virtual void OnTagChange(string tag)
	{
		if(GetPlayer().IsHost())
		{
			if(mCarBodyRenderer == null)
				return;
			Material mat = mCarBodyRenderer.material;
			
			if(mat == null)
				return;
			
			if(tag == "SuiDao")
			{
				mReflectionData = Singleton<EnvironmentEffectManager>.Instance().GetLocalStaticEnvironmentEffectData(1001);
				if(mReflectionData != null)
				{
					mReflectionData.SetCurrentColor(mat.GetColor("_ReflectColor"));
					mReflectionData.Play();
				}
				Singleton<SceneDirectorManager>.Instance().Suspend(ESCENE_EFFECT_CONTROL_TYPE.Weather);
				RealTimeCubeMapManager.Instance().UpdateCubeMap();
				if(mLensCtrl != null)
					mLensCtrl.UpdateState(ELENS_STATE.SuiDao);
			}
			else
			{
				mReflectionData = Singleton<EnvironmentEffectManager>.Instance().GetLocalStaticEnvironmentEffectData(1002);
				if(mReflectionData != null)
				{
					mReflectionData.SetCurrentColor(mat.GetColor("_ReflectColor"));
					mReflectionData.Play();
				}
				Singleton<SceneDirectorManager>.Instance().Resume(ESCENE_EFFECT_CONTROL_TYPE.Weather);
				RealTimeCubeMapManager.Instance().UpdateCubeMap();
				if(mLensCtrl != null)
					mLensCtrl.UpdateState(ELENS_STATE.Normal);
			}
		}
	}
	/// <summary>
	/// Called from Update only while mReflectionData is set; it copies the animated colour back
	/// into the body material each frame.
	/// </summary>
	void UpdateReflection()
	{
		if(mReflectionData != null)
		{
			mCarBodyRenderer.material.SetColor("_ReflectColor", mReflectionData.GetCurrentColor());
		}
	}

	/// <summary>
	/// Stores the state that UpdateCraftSound reads to decide whether drift sound follows the drift
	/// angle.
	/// </summary>
	public virtual void SetDriftState(bool justBegin, bool justEnd, CarPhy.ECAR_STATE state){
		if(mTailUnit == null)
			return;
		
		mDriftState = state;
		mTailUnit.SetDriftState(justBegin, justEnd);
	}

	public virtual void CollisionFire(Vector3 collisionPoint){

		if(GetCarNode() == null)
			return;
		
		// Converts the world contact point into the car node's local space so the effect can be
		// parented there.
		CollisionFire(GetCarNode().InverseTransformPoint(collisionPoint), Quaternion.LookRotation(GetCarNode().position));
		
	}
	
	public virtual void CollisionFire(Vector3 localPos, Quaternion localRotate){ 
		// The collision sound plays only if the effect prefab loaded. The effect is parented to
		// the car node so it moves with the car.
		GameObject go =(GameObject) ObjectLoader.LoadGameObject("Effect/Craft/PengZhuang/PengZhuang");
		if(go != null)
		{
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Collided);
			go.transform.parent = GetCarNode();
			go.transform.localPosition = localPos;
			go.transform.localRotation = localRotate;
		}
	}

	/// <summary>
	/// Ignored until mCarAi exists and reports IsStarted. Each accepted call restarts the
	/// no-collision timer.
	/// </summary>
	public virtual void SetCanCollision(bool collision){
		if(mCarAi != null && mCarAi.IsStarted())
		{
			mCanCollision = collision;
			mNoCollisionTimePass = 0;
			
			// Going to no-collision recomputes UN_COLLISION_TIME as 10 plus the shadow-time skill
			// ratio; a ratio of 2 gives 12 seconds. Item count, lens state and achievement updates
			// happen only when mPlayer is set. The shadow sound plays only when a lens controller
			// exists, which is the PLAYER branch.
			if( !collision ) //True to False
			{
				if(mPlayer != null)
				{
					//change shadow time
					UN_COLLISION_TIME = 10.0f + CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_ShadowTimeAdd);
					mPlayer.UpdateUseItemCount();
					
					if(mLensCtrl != null)
					{
						mLensCtrl.UpdateState(ELENS_STATE.Shadow);
						if(mShadowSound != null)
							mShadowSound.Play(ESndGameSound.Prop_Shadow);
					}
					
					AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_UseShadowCnt,1);
				}
			}
			else
			{
				// Returning to collision only stops the sound; the body colour and lens are
				// restored by UpdateShadowSet.
				if(mShadowSound != null)
					mShadowSound.Stop();
			}
		}
		
	}

	public virtual bool CanCollision(){
		return mCanCollision;
	}

	public virtual ControllerBase GetController(){
		return mController;
	}
	
	public virtual void SetController(ControllerBase controller){
		mController = controller;
	}

	public virtual void SetFinishMatch(bool finish){
		if(mController != null)
			mController.SetFinishMatch(finish);
	}
	
	/// <summary>
	/// Reports false when there is no controller.
	/// </summary>
	public virtual bool IsFinishMatch(){
		return mController != null && mController.IsFinishMatch();
	}

	/// <summary>
	/// Empty hooks for subclasses.
	/// </summary>
	public virtual void SetVelocity(Vector3 vel){
	}
	
	public virtual void SetOnceOnlyForce(Vector3 vec){
	}
	
	/// <summary>
	/// Sets only the y of the MODE node's local position to offset, keeping x and z. Does nothing
	/// when the path is not found.
	/// </summary>
	void AdjustAxis(float offset)
	{
		Transform root = FindNode("Scene Root/ROOT/carbone/MODE");
		if(root != null)
		{
			float tmpY;
			Vector3 tmpLocalPosition = root.localPosition;
			tmpLocalPosition.y = tmpY = offset;
			root.localPosition = tmpLocalPosition;
		}
	}
	
	
	/// <summary>
	/// Releases the lens, skid marks, sounds and shadow before base.Destroy. mTailUnit is nulled,
	/// so later SetDriftState calls return early.
	/// </summary>
	public override void Destroy(){
		mController = null;
		mCarftBehaviour = null;
		
		if( mLensCtrl != null )
			mLensCtrl.Destroy();
		
		if(mTailUnit != null)
		{
			mTailUnit.Terminate();
			mTailUnit = null;
		}
		DeleteSound();
		DeleteShadow();
		base.Destroy();
	}
	
	/// <summary>
	/// START colours are what the body is restored to at the end of a shadow period; the LOW_
	/// variant is used on _Emission for the low-spec cubemap setting.
	/// </summary>
	public static readonly Color SHADOW_SET_COLOR_START = new Color(1, 1, 1, 1);
	public static readonly Color LOW_SHADOW_SET_COLOR_START = new Color(0.5f, 0.5f, 0.5f, 1);
	
	/// <summary>
	/// Colour the body is blended toward during the first part of a shadow period.
	/// </summary>
	public static readonly Color SHADOW_SET_COLOR_END = new Color(0.15f, 0.05f, 0.24f, 1);
	
	public static readonly Color REDSTAR_COLOR = new Color( 1, 0.07f, 0, 0.7f );

	public virtual Vector4 GetCurrentTerrainColor(){
		return Vector4.zero;
	}

	public virtual void DestroyHinder()
	{
		Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Collided);
	}

	/// <summary>
	/// Each sound is created only if missing, so repeated calls reuse existing objects. Engine and
	/// drift sounds get their volumes, mDestroyHinder takes the drift volume, and the others are
	/// stopped until a speed-up or shadow plays them.
	/// </summary>
	protected virtual void CreateSound(){
		if(mEngineSound == null)
			mEngineSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if(mEngineSound != null)
			mEngineSound.SetVolume(VOLUME_ENGINE);
		
		if(mSpeedUpSound == null)
			mSpeedUpSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if(mSpeedUpSound != null)
			mSpeedUpSound.Stop();
		
		if(mSceneSpeedUpSound == null)
			mSceneSpeedUpSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if(mSceneSpeedUpSound != null)
			mSceneSpeedUpSound.Stop();

		if(mSmallJetSound == null)
			mSmallJetSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if(mSmallJetSound != null)
			mSmallJetSound.Stop();

		if(mShadowSound == null)
			mShadowSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if(mShadowSound != null)
			mShadowSound.Stop();
		
		if(mDriftSound == null)
			mDriftSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if(mDriftSound != null)
			mDriftSound.SetVolume(VOLUME_DIRFT);
		
		if(mDestroyHinder == null)
			mDestroyHinder = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if(mDestroyHinder != null)
			mDestroyHinder.SetVolume(VOLUME_DIRFT);
	}

	/// <summary>
	/// Nulls each reference after Delete, so a later CreateSound builds fresh objects.
	/// </summary>
	protected virtual void DeleteSound(){
		if(mEngineSound != null){
			mEngineSound.Delete();
			mEngineSound = null;
		}
		if(mDriftSound != null){
			mDriftSound.Delete();
			mDriftSound = null;
		}
		if(mSpeedUpSound != null){
			mSpeedUpSound.Delete();
			mSpeedUpSound = null;
		}
		if(mSceneSpeedUpSound != null){
			mSceneSpeedUpSound.Delete();
			mSceneSpeedUpSound = null;
		}

		if(mSmallJetSound != null){
			mSmallJetSound.Delete();
			mSmallJetSound = null;
		}		
		if(mShadowSound != null){
			mShadowSound.Delete();
			mShadowSound = null;
		}
		if(mDestroyHinder != null){
			mDestroyHinder.Delete();
			mDestroyHinder = null;
		}
	}
	
	/// <summary>
	/// Runs once per instance: mPreCreateEffect blocks repeats after three create/delete pairs.
	/// </summary>
	protected virtual void PreCreateEffect(){
		if( mPreCreateEffect )
			return;
		
		CreateEffectWeiYan();
		DeleteEffectWeiYan();
		CreateEffectJiaSuWeiBu();
		DeleteEffectJiaSuWeiBu();
		CreateEffectZhuangFeng();
		DeleteEffectZhuangFeng();
		
		mPreCreateEffect = true;
	}
	/// <summary>
	/// Takes the first MeshRenderer under the car main node. When none is found, it logs and still
	/// stores null.
	/// </summary>
	protected virtual void FindBodyRenderer(){
		if(GetCarMain() != null)
		{
			MeshRenderer renderer = GetCarMain().GetComponentInChildren<MeshRenderer>();
			if(renderer == null)
				Debug.Log("Missing Car Body");
			mCarBodyRenderer = renderer;
		}
	}
	
	/// <summary>
	/// Default controller; subclasses override it, and the constructor calls it before their own
	/// constructor body runs.
	/// </summary>
	protected virtual ControllerBase CreateController(){
		return new ControllerBase();
	}
	

	/// <summary>
	/// The shadow is built only when a BoxCollider exists below the native transform.
	/// </summary>
	public virtual void CreateShadow(string prefName){
		BoxCollider bc = (BoxCollider)GetNative().gameObject.GetComponentInChildren<BoxCollider>();
		if(bc != null)
			mShadow = new CraftShadow(GetCarMain().gameObject, prefName);
	}
	
	public virtual void ShowShadow(bool on){
		if( mShadow != null )
			mShadow.Show(on);
	}
	
	/// <summary>
	/// Can be called repeatedly; the reference is cleared either way.
	/// </summary>
	public virtual void DeleteShadow(){
		if( mShadow != null )
			mShadow.Destroy();
		
		mShadow = null;
	}
	

	public virtual void SetPlayer(Player player){
		mPlayer = player;
	}
	
	public virtual Player GetPlayer(){
		return mPlayer;
	}
	
	//phsical
	public virtual AIBase GetCarAi(){
		return mCarAi;
	}
	
	public virtual void SetInitPos(bool init){
	 	if(mCarAi != null) mCarAi.SetInitPos(init);
	}
	
	/// <summary>
	/// Keeps the controller and physics in opposite states: waiting means physics is not started.
	/// </summary>
	public virtual void SetWaitForStart(bool wait){
		if( mController != null )
			mController.SetWaitForStart(wait);
		
		if(mCarAi!=null){
			mCarAi.SetPhysicsStart(!wait);
		}
	}
	
	/// <summary>
	/// Also moves the physics object, so mCarAi must be set.
	/// </summary>
	public override void SetPosition(Vector3 pos){
		base.SetPosition(pos);
		
		mCarAi.ResetPosition(pos);
	}
	
	/// <summary>
	/// This overload turns only the model; the Quaternion overload also resets mCarAi and needs it
	/// set.
	/// </summary>
	public virtual void ResetDirection(Vector3 dir){
		ResetModelDirection(dir);
	}
	
	public virtual void ResetDirection(Quaternion dir){
		ResetModelDirection(dir);
		
		mCarAi.ResetDirection(dir);
	}
	
	//Effect
	public virtual void SetCharacterAnim(bool show){
		mPlayPlayerAnim = show;
	}
	public virtual void SetCraftEffect(bool show){
		mPlayCraftEffect = show;
		if( !show )
			DeleteEffectWeiYan();
	}
	/// <summary>
	/// Turning sound off stops the engine and deletes all seven sound objects; turning it on
	/// recreates them.
	/// </summary>
	public virtual void SetCraftSound(bool show){
		mPlayCraftSound = show;
		if( !mPlayCraftSound ){
			StopEngineSound();
			DeleteSound();
		}else
			CreateSound();
	}
	
	public virtual void UpdateShadowPos(){
		if( mShadow != null )
			mShadow.UpdateShadowPos();
	}
	
	/// <summary>
	/// Starts the loop for the class-based engine type only if it is not already playing, then
	/// scales pitch by G.SoundMax every call.
	/// </summary>
	public virtual void PlayEngineSound(float val){
		if( mEngineSound == null )
			return;
		
		if( !mEngineSound.IsPlaying() )
			mEngineSound.PlayLoop(mEngineType);
		mEngineSound.SetPitch(val * G.SoundMax);
	}
	
	public virtual void StopEngineSound(){
		if( mEngineSound != null && mEngineSound.IsPlaying() )
			mEngineSound.Stop();
	}

	public virtual void PlayDriftSound(float val){
		if( mDriftSound == null )
			return;
		
		if( !mDriftSound.IsPlaying() )
			mDriftSound.PlayLoop(ESndGameSound.Drift);
		mDriftSound.SetPitch(val * G.SoundMax);
	}
	
	public virtual void StopDriftSound(){
		if( mDriftSound != null && mDriftSound.IsPlaying() )
			mDriftSound.Stop();
	}
	

	public virtual bool IsSpeedForward(){
		return true;
	}
	
	/// <summary>
	/// Zero when there is no physics object.
	/// </summary>
	public virtual float GetCurSpeed(){
		return (mCarAi == null) ? 0 : mCarAi.GetSpeed();
	}
	
	/// <summary>
	/// Nonzero only when the controller is a TraceHostPlayerController; a physics speed of 40 shows
	/// as 120.
	/// </summary>
	public virtual float GetCurShowSpeed(){
		TraceHostPlayerController traceController = GetController() as TraceHostPlayerController;
		
		return ( traceController == null ) ? 0 : ( GetCurSpeed() * SPEED_FACTOR );
	}
	
	
	/// <summary>
	/// Enum.GetNames lists names in order of value, so indexing by (int)anim matches only when
	/// ECraftAnim values run 0, 1, 2, … without gaps.
	/// </summary>
	private string AnimationIDToName(ECraftAnim anim)
	{
		string[] animNames = Enum.GetNames(typeof(ECraftAnim));
		return animNames[(int)anim];
	}
	
	public virtual bool IsPlayingAnimation3(ECraftAnim anim)
	{
		// Each step relies on Unity's object-to-bool check, so the clip must exist before
		// IsPlaying is asked.
		return GetNative()		
			&& GetNative().animation
			&& GetNative().animation[AnimationIDToName(anim)]
			&& GetNative().animation.IsPlaying(AnimationIDToName(anim));
	}
	
	//不需要Clone时使用
	public virtual void CreateLifeEffect(String name, Vector3 pos, Vector3 normal, float life){
		// The effect is created at a world position, then given the matching local position and
		// attached, so it follows the car.
		int _id = Singleton<EffectManager>.Instance().CreateLifeTimeEffect(name, pos, normal, life);
		Effect _effect = Singleton<EffectManager>.Instance().GetEffect(_id);
		if( _effect != null ){
			Vector3 _pos = InverseTransformPoint(pos);
			_effect.mLocalPosition = _pos;
			_effect.AttachTo(GetNative());
		}
	}
	
	
	/// <summary>
	/// mPauseGame is set even when craft sound is off; it makes UpdateCraftSound skip until
	/// ResumeSound.
	/// </summary>
	public virtual void PauseSound(){
		if(mPlayCraftSound){
			if(mEngineSound != null)
				mEngineSound.Pause();
			
			if(mDriftSound != null)
				mDriftSound.Pause();
		}
		
		mPauseGame = true;
	}
	
	/// <summary>
	/// Only the engine sound is continued here; clearing mPauseGame lets UpdateCraftSound drive
	/// both sounds again.
	/// </summary>
	public virtual void ResumeSound(){
		if( mPlayCraftSound && mEngineSound != null )
			mEngineSound.ContinuePlay();
		
		mPauseGame = false;
	}
	
	/// <summary>
	/// val starts at 0 on each call. Outside DRIFT_GROUND the drift value is therefore 0, while
	/// drifting it is the absolute drift factor clamped to 0..1.5.
	/// </summary>
	public virtual void UpdateCraftSound(float deltaTime){
		if( !mPlayCraftSound )
			return;
		
		if( mPauseGame )
			return;
		
		float val = 0;
		
		//drift
		 if( ECAR_STATE.DRIFT_GROUND == mDriftState)
			val =Mathf.Clamp(Mathf.Abs(mCarAi.GetDriftFactorDegree()), 0, 1.5f);
		else
			val = Mathf.Clamp(val - deltaTime*3f, 0, 1.5f);
		PlayDriftSound(val);
			
		//ENGINE
		float speed = GetCurShowSpeed();
		// Pitch maps shown speed onto 0.6..1.0 for speeds up to 300; a shown speed of 150 gives
		// 150/300*0.4+0.6 = 0.8.
		if( speed > 0 ){
			val = speed / MAX_SPEED_VAL * VOL_ENGINE_PITCH + MIN_ENGINE_PITCH;
			PlayEngineSound(val);
		}else
			val = Mathf.Clamp(val - deltaTime*3f, 0, 1);
		PlayEngineSound(val);
		
	}
	
	/// <summary>
	/// Requires mController and mCarAi to be set.
	/// </summary>
	public virtual void Update(float deltaTime){
		if( !mEnable ) return;
		
		mController.ProcessControll(deltaTime);
		// While waiting for start, the controller data is pushed and reset, so mCarAi copies reset
		// input; PopData restores it afterwards. The copy is handed over after this frame's
		// physics update.
		if(mController.IsWaitForStart())
		{
			mController.PushData();
			mController.ResetData();
		}

		mCarAi.Update(deltaTime);
		mCarAi.SetController(mController.CopyToCarController());

		if(mController.IsWaitForStart())
				mController.PopData();
		if(mLensCtrl != null)
			mLensCtrl.Update(deltaTime);
		
		if(mTailUnit != null)
			mTailUnit.Update(deltaTime);
		
		if( mCarWheel!=null )
			mCarWheel.UpdateWheels(GetCurShowSpeed(), deltaTime);
		
		UpdateShadowSet(deltaTime);
		
		UpdateShadowPos();
		UpdateCraftSound(deltaTime);
		
		if(mReflectionData != null)
		{
			mReflectionData.LateUpdate(deltaTime);
			UpdateReflection();
		}
		UpdateInvincible(deltaTime);
		// A freeze lasts until mFreezeTime passes FREEZE_TIME, then MeltCar undoes it.
		if( mFreeze )
		{
			mFreezeTime += deltaTime;
			if(mFreezeTime > FREEZE_TIME)
			{
				MeltCar();
			}
		}
	}

	/// <summary>
	/// While collision is off, the timer advances and the body colour animates. At
	/// UN_COLLISION_TIME, the colour is reset, collision turns back on (which zeroes the timer
	/// again) and the lens state ends.
	/// </summary>
	private void UpdateShadowSet(float deltaTime) {
		if(!mCanCollision) {
			mNoCollisionTimePass += deltaTime;
			//经过特定时间后进行碰撞(过了一半时间以后开始设置碰撞状态)
			UpdateCarBodyColor(deltaTime);
			if(mNoCollisionTimePass >= UN_COLLISION_TIME) {
				mNoCollisionTimePass = 0;
				ResetCarBodyColor();
				SetCanCollision(true);
				if(mLensCtrl != null)
					mLensCtrl.EndState();
			}
		}
	}
	
	/// <summary>
	/// The low-spec cubemap setting uses _Emission with the grey start colour; otherwise _Color
	/// goes back to white.
	/// </summary>
	private void ResetCarBodyColor() {
		if(EUPDATE_CUBE_MAP_TYPE.LOW_SPEC == QualitySettingManager.Instance().GetCubemapUpdateType())
			InteralResetCarBodyColor("_Emission", LOW_SHADOW_SET_COLOR_START);
		else
			InteralResetCarBodyColor("_Color", SHADOW_SET_COLOR_START);
	}
	
	private void InteralResetCarBodyColor(string paramName, Color colorToSet) {
		mCarBodyRenderer.material.SetColor(paramName, colorToSet);
	}

	private void UpdateCarBodyColor(float deltaTime) {
		if(EUPDATE_CUBE_MAP_TYPE.LOW_SPEC == QualitySettingManager.Instance().GetCubemapUpdateType())
			InternalUpdateCarBodyColor("_Emission", LOW_SHADOW_SET_COLOR_START, deltaTime);
		else
			InternalUpdateCarBodyColor("_Color", SHADOW_SET_COLOR_START, deltaTime);
	}
	
	/// <summary>
	/// A null craftData gives EngineD. Car classes 1 to 4 map to D, C, B and A; any other class
	/// leaves mEngineType unchanged.
	/// </summary>
	private void SetupEngine(CraftData craftData)
	{
		if(craftData == null)
			mEngineType = ESndGameSound.EngineD;
		else
		{
			switch(craftData.mCarClass)
			{
			case 1:
				mEngineType = ESndGameSound.EngineD;
				break;
			case 2:
				mEngineType = ESndGameSound.EngineC;
				break;
			case 3:
				mEngineType = ESndGameSound.EngineB;
				break;
			case 4:
				mEngineType = ESndGameSound.EngineA;
				break;
			}
		}
	}

	/// <summary>
	/// With the defaults of 10 and 1, the first second blends toward SHADOW_SET_COLOR_END with t =
	/// pass/1, and the last second blends back with t = 1-(10-pass)/1, so at 9.5 t is 0.5. Between
	/// those parts the material is untouched. Each blend starts from the current material colour,
	/// so the effect compounds over frames.
	/// </summary>
	private void InternalUpdateCarBodyColor(string paramName, Color colorToSet, float deltaTime) {
		Color colorCmp = new Color(0, 0, 0, 0);
		if(mNoCollisionTimePass < UN_COLLISION_TIME_HALF) {
			colorCmp = mCarBodyRenderer.material.GetColor(paramName);
			colorCmp = Color.Lerp(colorCmp, SHADOW_SET_COLOR_END, (mNoCollisionTimePass) / UN_COLLISION_TIME_HALF);
			mCarBodyRenderer.material.SetColor(paramName, colorCmp);
		} else if(mNoCollisionTimePass > (UN_COLLISION_TIME - UN_COLLISION_TIME_HALF)) {
			colorCmp = mCarBodyRenderer.material.GetColor(paramName);
			colorCmp = Color.Lerp(colorCmp, colorToSet, UN_COLLISION_TIME_HALF - (UN_COLLISION_TIME - mNoCollisionTimePass) / UN_COLLISION_TIME_HALF);
			mCarBodyRenderer.material.SetColor(paramName, colorCmp);
		}
	}

	/// <summary>
	/// Ignored until physics has started. The item count is updated only for the host.
	/// </summary>
	public virtual void SpeedUp()
	{
		if(mCarAi != null && mCarAi.IsStarted())
		{
			//feature
			mCarAi.SpeedUp();
			
			//add equip times
			if(GetPlayer().IsHost() && mPlayer != null)
				mPlayer.UpdateUseItemCount();
		}
	}
	public virtual void SceneSpeedUp()
	{
		if(mCarAi != null  && mCarAi.IsStarted())
			mCarAi.SceneSpeedUp();
	}
	
	public virtual void SmallJet()
	{
		if(mCarAi != null  && mCarAi.IsStarted())
			mCarAi.SmallJet();
	}
	
	public virtual bool IsInvincible()
	{
		return mInvincible;
	}
	/// <summary>
	/// Ignored while invincible, so a frozen car cannot be frozen again. mLastInvincibleTime of
	/// -0.2 makes the first UpdateInvincible tick hide the renderers at once.
	/// </summary>
	public virtual void FreezeCar()
	{
		if(mInvincible)
			return;
		GetController().SetWaitForStart(true);
		mInvincible = true;
		mInvincibleTimePass = 0;
		mLastInvincibleTime = -0.2f;
		mInvincibleVisible = false;
		//仅仅允许假设登陆端发动辣椒技能，其它端木有权利修改，所以当前端为被修改端同步修改时长
		if(GetPlayer() != null && !GetPlayer().IsHost())
		{
			FREEZE_TIME = 1.0f + CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_MisTimeAdd);
		}
		if(mCarAi != null) {
			mCarAi.SetInvincible(true);
			mCarAi.Freeze();
			//不管是不是Host端玩家，都停止SmallJet(因为只有Host端玩家才会被检查)
			CarEffectManager.Instance().StopEffect(GetPlayer().GetPlayerId(), (int)ECAR_EFFECT_TYPE.SmallJet);
			// Only the host vibrates and clears its speed-up effects and sounds.
			if(GetPlayer().IsHost())
			{
				VibrateManager.Instance().Vibrate();
				StopSpeedUpEffect();
			}
		}
		mFreeze = true;
		mFreezeTime = 0;
	}

	/// <summary>
	/// Toggles renderer visibility when more than 0.1 s has passed since the last toggle. At 0.05 s
	/// frames, the first tick hides, and the next toggle comes at 0.20 s (0.20-0.05 = 0.15 &gt;
	/// 0.1).
	/// </summary>
	public virtual void UpdateInvincible(float deltaTime)
	{
		if(mInvincible)
		{
			mInvincibleTimePass += deltaTime;
			if(mInvincibleTimePass - mLastInvincibleTime > 0.1f)
			{
				if(mCarRenderer != null)
				{
					foreach(Renderer renderer in mCarRenderer)
					{
						renderer.enabled = mInvincibleVisible;	
					}
				}
				mInvincibleVisible = !mInvincibleVisible;
				mLastInvincibleTime = mInvincibleTimePass;
			}
		}
	}
	
	public virtual void SlowDown(float lostPercent)
	{
		if(mCarAi != null)
			mCarAi.SlowDown(lostPercent);
	}
	
	/// <summary>
	/// Re-enables every cached renderer, so a car melted mid-blink is never left hidden, and it
	/// releases the controller.
	/// </summary>
	public virtual void MeltCar()
	{
		GetController().SetWaitForStart(false);
		if(mCarAi != null) {
			mCarAi.SetInvincible(false);
		}
		mInvincible = false;
		mInvincibleTimePass = 0;
		mLastInvincibleTime = 0;
		mInvincibleVisible = false;
		
		if(mCarRenderer != null)
		{
			foreach(Renderer renderer in mCarRenderer)
			{
				renderer.enabled = true;	
			}
		}
		mFreeze = false;
		mFreezeTime = 0;
	}
	
	public virtual Vector3 GetVelocity(){
		return Vector3.zero;
	}
	public override Vector3 GetPosition(){
		return GetNative().position;
	}
	
	public override Quaternion GetRotation()
	{
		 return GetNative().rotation;
	}
	
	public virtual float GetRollTobase(){
		return 0;
	}

	/// <summary>
	/// Stops quietly when physics, level, AI points or race are missing. Otherwise it builds the
	/// start sample from the first AI checkpoint data before mCarAi initialises its sample.
	/// </summary>
	public virtual void CalculateTrace(bool isHost, StartPoint startPoint, int lap){
		if(mCarAi == null)
			return;
		
		Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
		if(level == null)
			return;
		
		CheckPoint[] cps = level.GetAIPointList();
		if(cps == null || cps.Length <= 0)
			return;
		
		Race race =  Singleton<RaceManager>.Instance().GetRace();
		if(race == null)
			return;

		Singleton<RaceSampleManager>.Instance().CalculateSelftStartSample(mCarAi, startPoint, level.GetAICpData(0));
		mCarAi.InitializeSample();
	}

	public virtual void OnCarCollider(Collision onePoint)
	{

		Transform tf = GetCarNode();
		if(tf == null)
			return;

		// Only the first contact point is used, converted to car-local space like the Vector3
		// CollisionFire overload.
		Vector3 localPos= tf.InverseTransformPoint(onePoint.contacts[0].point);
		Quaternion rotate = Quaternion.LookRotation(tf.position);
		CollisionFire(localPos, rotate);
	}

	/// <summary>
	/// Effect duration comes from mCarAi for the type. The returned id is kept per type so
	/// StopSpeedUpEffect can delete it.
	/// </summary>
	public virtual void OnSpeedUp(ESPEEDUP_TYPE type)
	{
		if(GetCarAi() == null)
			return;
		
		float showingTime = GetCarAi().GetSpeedUpTime(type);
		switch(type)
		{
		case ESPEEDUP_TYPE.NORMAL:
			mSpeedUpId = ShowSpeedUpEffect(GetPlayer().GetPlayerId(), ECAR_EFFECT_TYPE.SpeedUp, showingTime, ESndGameSound.SpeedUp);
			break;
		case ESPEEDUP_TYPE.SCENE:
			mSceneSpeedUpId = ShowSpeedUpEffect(GetPlayer().GetPlayerId(), ECAR_EFFECT_TYPE.SceneSpeedUp, showingTime, ESndGameSound.SceneSpeedUp);
			break;
		case ESPEEDUP_TYPE.JET:
			mSmallJetId = ShowSpeedUpEffect(GetPlayer().GetPlayerId(), ECAR_EFFECT_TYPE.SmallJet, showingTime, ESndGameSound.SmallJet);
			break;
		}

	}
	
	/// <summary>
	/// An id of 0 means no effect. Each live effect is deleted and its matching sound stopped, then
	/// all three ids go back to 0.
	/// </summary>
	private void StopSpeedUpEffect()
	{
		if(mSpeedUpId != 0)
		{
			Singleton<EffectManager>.Instance().DeleteEffect(mSpeedUpId);
			if(mSpeedUpSound != null)
				mSpeedUpSound.Stop();
		}
		
		if(mSceneSpeedUpId != 0)
		{
			Singleton<EffectManager>.Instance().DeleteEffect(mSceneSpeedUpId);
			if(mSceneSpeedUpSound != null)
				mSceneSpeedUpSound.Stop();
		}
		if(mSmallJetId != 0)
		{
			Singleton<EffectManager>.Instance().DeleteEffect(mSmallJetId);
			if(mSmallJetSound != null)
				mSmallJetSound.Stop();
		}
		
		mSmallJetId = 0;
		mSceneSpeedUpId = 0;
		mSpeedUpId = 0;
	}
	
	/// <summary>
	/// Returns 0 when the "speedUp" effect could not be created; in that case no sound plays,
	/// although the car effect has already started.
	/// </summary>
	private int ShowSpeedUpEffect(int playerId, ECAR_EFFECT_TYPE effectType, float showTime, ESndGameSound soundType)
	{
		int effecId = 0;
		CarEffectManager.Instance().PlayEffectByTime(playerId, (int)effectType, showTime);
		effecId = Singleton<EffectManager>.Instance().CreateLifeTimeEffect("speedUp", Vector3.zero, 
			Vector3.zero,  showTime);
		if(effecId == 0)
		{
			return 0;
		}
		Effect pEffect = Singleton<EffectManager>.Instance().GetEffect(effecId);
		if(pEffect != null)
			pEffect.AttachTo(GetCarNode());
		switch(soundType)
		{
		case ESndGameSound.SpeedUp:
			if(mSpeedUpSound != null)
				mSpeedUpSound.Play(soundType);
			break;
		case ESndGameSound.SceneSpeedUp:
			if(mSceneSpeedUpSound != null)
				mSceneSpeedUpSound.Play(soundType);
			break;
		case ESndGameSound.SmallJet:
			if(mSmallJetSound != null)
				mSmallJetSound.Play(soundType);
			break;
		}
		return effecId;
	}
	
	/// <summary>
	/// One skill ratio is applied to all three speed-up types.
	/// </summary>
	private void SetupCarSpeedupMul()
	{
		if(mCarAi == null)
			return;
		float time = CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_N2OTimeAdd);
		
		mCarAi.SetSpeedupMul(ESPEEDUP_TYPE.NORMAL, time);
		mCarAi.SetSpeedupMul(ESPEEDUP_TYPE.SCENE, time);
		mCarAi.SetSpeedupMul(ESPEEDUP_TYPE.JET, time);
	}
	
	public override void Main() {
	}
	
	protected Player mPlayer;
	protected AIBase mCarAi;						//phy
	protected bool			mEnable = true;
	protected CraftBehaviour mCarftBehaviour;
	protected bool mCanCollision = true;
	/// <summary>
	/// Seconds spent in the current no-collision period; SetCanCollision and UpdateShadowSet reset
	/// it.
	/// </summary>
	protected float mNoCollisionTimePass;
	protected MeshRenderer mCarBodyRenderer;
	protected CarPhyNotify mCarPhyNotify;
	
	/// <summary>
	/// Overwritten each time collision is switched off.
	/// </summary>
	public float UN_COLLISION_TIME = 10.0f;
	/// <summary>
	/// Length of each colour blend at the start and end of a no-collision period.
	/// </summary>
	public float UN_COLLISION_TIME_HALF = 1.0f;
	protected TailUnit mTailUnit;
	protected LocalEnvironmentData mReflectionData;

	protected ECAR_STATE mDriftState = ECAR_STATE.GROUND;
	protected Renderer[] mCarRenderer;
	
	protected ControllerBase mController;
	
	protected CraftShadow mShadow;
	
	protected bool mPlayPlayerAnim;
	protected bool mPlayCraftEffect;
	protected bool mPreCreateEffect;
	protected bool mPlayCraftSound;

	protected Sound	mEngineSound;
	protected ESndGameSound mEngineType;
	protected Sound	mDriftSound;
	protected Sound mSpeedUpSound;
	protected Sound mSceneSpeedUpSound;
	protected Sound mSmallJetSound;
	protected Sound mShadowSound;
	protected Sound mDestroyHinder;
	
	public const int MAX_SPEED_VAL = 300; //m/hour
	protected static readonly float VOL_ENGINE_PITCH = 0.4f;
	public const int SPEED_FACTOR = 3;
	
	protected const float MAX_ENGINE_PITCH = 1;
	protected const float MIN_ENGINE_PITCH = 0.6f;
	
	protected const float VOLUME_ENGINE = 0.8f;
	protected const float VOLUME_DIRFT = 0.8f;

	public const int	CP_CHANGE_COUNT = 30;

	protected bool				mPauseGame;
	protected CarWheel	mCarWheel;
	public float N2OFactor = 2.0f;
	protected float 		mAxisOffset;
	LensFlareCtrl mLensCtrl;
	protected float mPreSpeed;
	protected float mWingTailSpeed = 200;
	
	/// <summary>
	/// Live speed-up effect ids; 0 means none.
	/// </summary>
	int mSpeedUpId;
	int mSceneSpeedUpId;
	int mSmallJetId;
	
	protected bool mFreeze;
	protected float mFreezeTime;
	/// <summary>
	/// Overwritten by FreezeCar on non-host cars.
	/// </summary>
	protected float FREEZE_TIME = 1.0f;
	
	protected bool mInvincible;
	protected float mInvincibleTimePass;
	protected bool mInvincibleVisible;
	/// <summary>
	/// Value of mInvincibleTimePass at the last visibility toggle.
	/// </summary>
	protected float mLastInvincibleTime;
}
