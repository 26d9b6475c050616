/*
 * Base class for animation managers. Each frame its Update caches the layer-0 clip name, clip
 * length and normalized time, which subclasses read to pick transitions. Subclasses fill the two
 * lookup tables and handle transition requests.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AniMngRoot: MonoBehaviour
{
    public Animator Ani;
    public string CurrentAni;
    public float CurrentAniTime;
    public float CurrentAniLength;
    protected Dictionary<string, AniState> aniState = new Dictionary<string, AniState>();
    protected Dictionary<string, int> ConditionCvt = new Dictionary<string, int>();



    protected virtual void Update()
    {
        CurrentAniTime = Ani.GetCurrentAnimatorStateInfo(0).normalizedTime;
        // Indexing [0] throws when layer 0 has no clip playing.
        CurrentAni = Ani.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        CurrentAniLength = Ani.GetCurrentAnimatorClipInfo(0)[0].clip.length;
    }

    public abstract void AddAniState();

    public abstract bool AniConvert(string targetAni);
}
