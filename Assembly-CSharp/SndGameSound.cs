/*
 * Serializable set of in-race AudioClip fields, filled through Unity serialization. It covers
 * countdown, finish, task, engine, speed-up, collision, pickup, prop and obstacle sounds. The
 * readonly None field is never assigned and stays null.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class SndGameSound : object {
	public readonly AudioClip None;

	public AudioClip Drift;

	public AudioClip ResetTag;

	public AudioClip Finish;

	public AudioClip NotFinish;

	public AudioClip BeginCountDown_Ding;

	public AudioClip BeginCountDown_Over;

	public AudioClip FinishCountDown_Ding;

	public AudioClip FinishCountDown_Over;

	public AudioClip TaskBeginTips;

	public AudioClip TaskSucceed;

	public AudioClip EngineD;

	public AudioClip EngineC;

	public AudioClip EngineB;

	public AudioClip EngineA;

	public AudioClip SpeedUp;

	public AudioClip SceneSpeedUp;

	public AudioClip SmallJet;

	public AudioClip Collided;

	public AudioClip PickProp;

	public AudioClip Prop_BaoZha;

	public AudioClip Prop_BeiMiaoZhun;

	public AudioClip Prop_DunPai;

	public AudioClip Prop_FeiDanFaShe;

	public AudioClip Prop_Shadow;

	public AudioClip DestroyHinder;

	public AudioClip Begin_Three;

	public AudioClip Begin_Two;

	public AudioClip Begin_One;

	public AudioClip Begin_Go;

	public SndGameSound()
	{
	}
}
