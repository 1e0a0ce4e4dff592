/*
 * Tower that fires three arcing streams per attack at where the target is predicted to be. Start
 * adds skill bonuses to the tower's modifiers and activates it. Update counts time, refreshes the
 * target and, when the timer is due, calls Attack to play the animations. Shot is hooked to the
 * attack sprite's animation event and spawns one stream from each attack slot. Only the first
 * stream carries the damage event.
 */
using UnityEngine;
using System;
public class TowerScout_Streamer : TowerScout_Base
{
    public Transform attackSlot2;
    public Transform attackSlot3;

    public tk2dAnimatedSprite dwarf;
    public tk2dAnimatedSprite attack;

    protected override void Awake()
    {
        // Sets only the tower name, taken from GameData's stats for this type.
        towerName = GameData.GetTowerFullData(towerType).name;
    }

    protected override void Start()
    {
        // Order matters here: base stats come first, then skill bonuses are added to towerModifer,
        // then UpdateInternalData and UpdateAttackTimer run.
        UpdateTowerBaseStats();
        // Skills 0, 1 and 3 must exist in GameData, because GetSkillByID returns null for an
        // unknown id. The bonuses stack: with all three unlocked, damage rises by 0.5, fire rate
        // by 0.4 and range by 0.15.
        if (GameData.GetSkillByID(0).bUnlocked) towerModifer.mod_fireRate += 0.2f;
        if (GameData.GetSkillByID(1).bUnlocked) towerModifer.mod_dam += 0.2f;

        if (GameData.GetSkillByID(3).bUnlocked)
        {
            towerModifer.mod_dam += 0.3f;
            towerModifer.mod_fireRate += 0.2f;
            towerModifer.mod_range += 0.15f;
        }
        UpdateInternalData();
        UpdateAttackTimer();

        bActive = true;

        // Shot runs on the attack sprite's animation event, not directly from Attack.
        attack.animationEventDelegate += Shot;
    }

    protected override void Update()
    {
        if (bActive)
        {
            time += Time.deltaTime;

            GetTowerTarget();
            if (target != null) targetLastPos = target.position;

            // The integer Random.Range excludes 300, so only 0 and 1 pass, giving a 2-in-300
            // chance each frame to play the dwarf animation.
            if (UnityEngine.Random.Range(0, 300) < 2)
                dwarf.Play();

            // An attack needs both an elapsed timer and a target character.
            if (time >= timer && targetCharacter != null)
            {
                UpdateAttackTimer();
                Attack();
            }
        }
    }

    void Shot(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        // Damage is rolled between the min and max and then tripled, so a roll of 5 deals 15.
        float dam = UnityEngine.Random.Range(internalData.damage_Min, internalData.damage_Max);
        CDamageEvent e = new CDamageEvent(dam, internalData.damageType);
        e.dam *= 3;

        ICharacter ch = targetCharacter;
        Vector3 targetPos = Vector3.zero;
        Vector3 attackPos = Vector3.zero;
        string prefabPath = string.Empty;
        Vector3 attackOffset = Vector3.zero;
        IAttackHit hit;
        Vector3[] path;

        if (ch != null)
        {
            // Aims where the target is estimated to be in 1 second, which matches each stream's
            // 1-second flight.
            targetPos = ch.AproxPosInTime(1);
            attackPos = Vector3.zero;
            prefabPath = "Other/Stream";
            attackPos += attackSlot.position;
            attackOffset = targetPos - attackPos;
            hit = Instantiate(Resources.Load(prefabPath, typeof(IAttackHit)), attackSlot.position, Quaternion.identity) as IAttackHit;
            hit.transform.parent = transform;
            hit.SetTarget(target);

            path = new Vector3[3];
            path[0] = attackPos;
            // The middle point sits halfway along the line and 2.5 units up, so the path arcs.
            path[1] = attackPos + attackOffset * .5f + Vector3.up * 2.5f;
            path[2] = attackPos + attackOffset;

            // Only this stream is given the OnMissleHit callback with the damage event; the other
            // two carry none.
            iTween.MoveTo(hit.gameObject, iTween.Hash(
                "time",
            1f,
                  "path",
                  path,
                  "oncompletetarget",
                  hit.gameObject,
                  "oncomplete",
                  "OnMissleHit",
                  "oncompleteparams",
                  e,
                  "orienttopath",
                  true,
                  "easetype",
                  iTween.EaseType.linear
                ));
        }

        // prefabPath and targetPos were set in the first block, and this block reuses them under
        // the same null check.
        if (ch != null)
        {
            attackPos = Vector3.zero;
            attackPos += attackSlot2.position;
            attackOffset = targetPos - attackPos;
            hit = Instantiate(Resources.Load(prefabPath, typeof(IAttackHit)), attackSlot2.position, Quaternion.identity) as IAttackHit;
            hit.transform.parent = transform;
            hit.SetTarget(target);

            path = new Vector3[3];
            path[0] = attackPos;
            path[1] = attackPos + attackOffset * .5f + Vector3.up * 2.5f;
            // The end point is shifted by up to 0.3 units in the x–y plane: z of the unit-sphere
            // offset is zeroed and the rest is scaled by 0.3.
            Vector3 offsetPosFireLine = UnityEngine.Random.insideUnitSphere;
            offsetPosFireLine.z = 0;
            offsetPosFireLine *= 0.3f;
            path[2] = attackPos + attackOffset + offsetPosFireLine;

            iTween.MoveTo(hit.gameObject, iTween.Hash(
                "time",
            1f,
                  "path",
                  path,
                "orienttopath",
                  true,
                  "easetype",
                  iTween.EaseType.linear
                ));

            // These streams are destroyed after 2 seconds, one second after their flight ends.
            GameObject.Destroy(hit.gameObject, 2f);
        }
        if (ch != null)
        {
            attackPos = Vector3.zero;
            attackPos += attackSlot3.position;
            attackOffset = targetPos - attackPos;
            hit = Instantiate(Resources.Load(prefabPath, typeof(IAttackHit)), attackSlot3.position, Quaternion.identity) as IAttackHit;
            hit.transform.parent = transform;
            hit.SetTarget(target);

            path = new Vector3[3];
            path[0] = attackPos;
            path[1] = attackPos + attackOffset * .5f + Vector3.up * 2.5f;
            Vector3 offsetPosFireLine2 = UnityEngine.Random.insideUnitSphere;
            offsetPosFireLine2.z = 0;
            offsetPosFireLine2 *= 0.3f;
            path[2] = attackPos + attackOffset + offsetPosFireLine2;

            iTween.MoveTo(hit.gameObject, iTween.Hash(
                "time",
            1f,
                  "path",
                  path,
                "orienttopath",
                  true,
                  "easetype",
                  iTween.EaseType.linear
                ));

            GameObject.Destroy(hit.gameObject, 2f);
        }

        PlayClipAttack();

        // Sets the state that PlayAnimation reads to build its clip name.
        state = ETowerState.Attack;
    }

    protected override void Attack()
    {
        anim.Play();
        // This plays the sprite whose animation event triggers Shot.
        attack.Play();
    }

    protected override void PlayAnimation()
    {
        string clipName = string.Empty;
        // The clip name joins a level prefix and a state, so an Upgraded tower in Attack plays
        // "Upgraded_Attack". A state outside the three cases leaves only the prefix.
        switch (currentLevel)
        {
            case ITower.ETowerLevel.Base:
                clipName += "Base_";
                break;
            case ITower.ETowerLevel.Upgraded:
                clipName += "Upgraded_";
                break;
            case ITower.ETowerLevel.Master:
                clipName += "Master_";
                break;
        }
        switch (state)
        {
            case ETowerState.Idle:
                clipName += "Idle";
                break;
            case ETowerState.Attack:
                clipName += "Attack";
                break;
            case ETowerState.Special:
                clipName += "Special";
                break;
            default:
                break;
        }
        anim.Play(clipName);
    }
}
