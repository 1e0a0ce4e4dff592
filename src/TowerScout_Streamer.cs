using UnityEngine;
using System;
/// <summary>
/// Tower that launches three arcing projectiles per shot animation, one from each attack slot, all
/// aimed at the same predicted target position.
/// </summary>
public class TowerScout_Streamer : TowerScout_Base
{
    public Transform attackSlot2;
    public Transform attackSlot3;

    public tk2dAnimatedSprite dwarf;
    public tk2dAnimatedSprite attack;

    protected override void Awake()
    {
        towerName = GameData.GetTowerFullData(towerType).name;
    }

    protected override void Start()
    {
        UpdateTowerBaseStats();
        // Skill bonuses stack additively onto the modifier, so skills 0 and 3 together add 0.4 to
        // fire rate. Each GetSkillByID result is dereferenced directly, so ids 0, 1 and 3 must
        // exist in GameData.skills.
        if (GameData.GetSkillByID(0).bUnlocked) towerModifer.mod_fireRate += 0.2f;
        if (GameData.GetSkillByID(1).bUnlocked) towerModifer.mod_dam += 0.2f;

        if (GameData.GetSkillByID(3).bUnlocked)
        {
            towerModifer.mod_dam += 0.3f;
            towerModifer.mod_fireRate += 0.2f;
            towerModifer.mod_range += 0.15f;
        }
        // Must run after the skill modifiers are applied, or the internal stats and attack timer
        // are built without the bonuses.
        UpdateInternalData();
        UpdateAttackTimer();

        bActive = true;

        // Damage is dealt from the attack sprite's animation event, not from Attack(), so
        // projectiles launch on the animated frame.
        attack.animationEventDelegate += Shot;
    }

    protected override void Update()
    {
        if (bActive)
        {
            time += Time.deltaTime;

            GetTowerTarget();
            if (target != null) targetLastPos = target.position;

            // Roughly a 2 in 300 chance per frame to play the idle flourish; at 60 fps that is
            // about one play every 2.5 seconds.
            if (UnityEngine.Random.Range(0, 300) < 2)
                dwarf.Play();

            // Both a ready timer and a character target are needed; the timer is reset before
            // Attack so the next interval starts now.
            if (time >= timer && targetCharacter != null)
            {
                UpdateAttackTimer();
                Attack();
            }
        }
    }

    void Shot(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        float dam = UnityEngine.Random.Range(internalData.damage_Min, internalData.damage_Max);
        CDamageEvent e = new CDamageEvent(dam, internalData.damageType);
        // Damage is rolled once and tripled, and only the first projectile carries this event, so
        // the one hit stands in for all three.
        e.dam *= 3;

        ICharacter temp = targetCharacter;
        Vector3 targetPos = Vector3.zero;
        Vector3 attackPos = Vector3.zero;
        string attackP = string.Empty;
        Vector3 attackOffset = Vector3.zero;
        IAttackHit attack;
        Vector3[] path;

        if (temp != null)
        {
            // All three projectiles aim at where the target should be one second ahead, matching
            // the one-second tween time.
            targetPos = temp.AproxPosInTime(1);
            attackPos = Vector3.zero;
            attackP = "Other/Stream";
            attackPos.z = 0;
            attackPos += attackSlot.position;
            attackOffset = targetPos - attackPos;
            attack = Instantiate(Resources.Load(attackP, typeof(IAttackHit)), attackSlot.position, Quaternion.identity) as IAttackHit;
            attack.transform.parent = transform;
            attack.SetTarget(target);

            path = new Vector3[3];
            path[0] = attackPos;
            // Midpoint of the arc is raised 2.5 units to give the lob.
            path[1] = attackPos + attackOffset * .5f + Vector3.up * 2.5f;
            path[2] = attackPos + attackOffset;

            // Only this projectile calls OnMissleHit on arrival with the damage event; it is not
            // given a timed destroy here.
            iTween.MoveTo(attack.gameObject, iTween.Hash(
                "time",
            1f,
                  "path",
                  path,
                  "oncompletetarget",
                  attack.gameObject,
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

        // The second and third projectiles are visual only: no completion callback, and they are
        // destroyed after 2 seconds.
        if (temp != null)
        {
            attackPos = Vector3.zero;
            attackPos.z += 0;
            attackPos += attackSlot2.position;
            attackOffset = targetPos - attackPos;
            attack = Instantiate(Resources.Load(attackP, typeof(IAttackHit)), attackSlot2.position, Quaternion.identity) as IAttackHit;
            attack.transform.parent = transform;
            attack.SetTarget(target);

            path = new Vector3[3];
            path[0] = attackPos;
            path[1] = attackPos + attackOffset * .5f + Vector3.up * 2.5f;
            // Jitters the landing point within a 0.3 radius in the XY plane so the extra shots do
            // not land exactly on top of each other.
            Vector3 offsetPosFireLine = UnityEngine.Random.insideUnitSphere;
            offsetPosFireLine.z = 0;
            offsetPosFireLine *= 0.3f;
            path[2] = attackPos + attackOffset + offsetPosFireLine;

            iTween.MoveTo(attack.gameObject, iTween.Hash(
                "time",
            1f,
                  "path",
                  path,
                "orienttopath",
                  true,
                  "easetype",
                  iTween.EaseType.linear
                ));

            GameObject.Destroy(attack.gameObject, 2f);
        }
        if (temp != null)
        {
            attackPos = Vector3.zero;
            attackPos.z += 0;
            attackPos += attackSlot3.position;
            attackOffset = targetPos - attackPos;
            attack = Instantiate(Resources.Load(attackP, typeof(IAttackHit)), attackSlot3.position, Quaternion.identity) as IAttackHit;
            attack.transform.parent = transform;
            attack.SetTarget(target);

            path = new Vector3[3];
            path[0] = attackPos;
            path[1] = attackPos + attackOffset * .5f + Vector3.up * 2.5f;
            Vector3 offsetPosFireLine2 = UnityEngine.Random.insideUnitSphere;
            offsetPosFireLine2.z = 0;
            offsetPosFireLine2 *= 0.3f;
            path[2] = attackPos + attackOffset + offsetPosFireLine2;

            iTween.MoveTo(attack.gameObject, iTween.Hash(
                "time",
            1f,
                  "path",
                  path,
                "orienttopath",
                  true,
                  "easetype",
                  iTween.EaseType.linear
                ));

            GameObject.Destroy(attack.gameObject, 2f);
        }

        PlayClipAttack();

        state = ETowerState.Attack;
    }

    protected override void Attack()
    {
        anim.Play();
        attack.Play();
    }

    protected override void PlayAnimation()
    {
        string s = string.Empty;
        // Clip names are built as level prefix plus state, for example "Upgraded_Attack"; the
        // sprite library must contain every such combination.
        switch (currentLevel)
        {
            case ITower.ETowerLevel.Base:
                s += "Base_";
                break;
            case ITower.ETowerLevel.Upgraded:
                s += "Upgraded_";
                break;
            case ITower.ETowerLevel.Master:
                s += "Master_";
                break;
        }
        switch (state)
        {
            case ETowerState.Idle:
                s += "Idle";
                break;
            case ETowerState.Attack:
                s += "Attack";
                break;
            case ETowerState.Special:
                s += "Special";
                break;
            default:
                break;
        }
        anim.Play(s);
    }
}
