/*
 * Drives the player character on top of a first-person controller: trigger contacts with pickups
 * and enemies, four timed skills picked by name strings, and blink, glitter, shard and sound
 * effects. Skill state lives in PlayerData.instance flags (IsPower, IsFast, IsHint, IsGiant,
 * IsBlink); UseSkill sets them and ReSetSkillTime clears them once each duration ends. Start
 * caches renderers, and Init must run before skill buttons respond or before trigger handling
 * needs main or skillButtons. In multiplayer, local actions go to other clients as RPCs on
 * MultiConnector.ScenePhotonView. The overloads taking isMine replay them, and touch PlayerData or
 * use full volume only for the local copy.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class jPlayerControl : UnityStandardAssets.Characters.FirstPerson.JfirstPersonController
{
	
	/// <summary>
	/// Set by Init; used for the player transform lookup, stored currency, scene parenting and
	/// remote sound volume.
	/// </summary>
	private Main main;
	/// <summary>
	/// UI component found on the controller object passed to Init; it receives gold and gem text.
	/// </summary>
	private InGameUIControl iguc;
    /// <summary>
    /// Buttons tagged SkillBtn, in the order Init finds them; slot 0's CoolTimeButton is cleared
    /// when an enemy hit spends the shield.
    /// </summary>
    private Button[] skillButtons;
	
	/// <summary>
	/// SetWalkSpeed applies the fast speed while the Fast skill runs and the normal speed on
	/// expiry, reset and revival.
	/// </summary>
	[SerializeField]
	private float normalWalkSpeed  = 2f;
	[SerializeField]
	private float fastWalkSpeed  = 3f;

    /// <summary>
    /// normalScale and giantScale are the two targets PlayAnimGiant lerps between.
    /// </summary>
    [SerializeField]
    private Vector3 normalScale = GameVar.ThirdPersonCharacterScale;
    [SerializeField]
    private Vector3 giantScale = new Vector3(.9f, .9f, .9f);
    /// <summary>
    /// Used as a lerp fraction per step with Time.deltaTime: at 60 fps it gives 3 × 1/60 = 0.05, so
    /// each step closes 5% of the remaining gap.
    /// </summary>
    private float animSpeed = 3f;

    private float blinkTime = 5f;
    /// <summary>
    /// One slot per child Transform, including the root, left null where that child has no
    /// Renderer; the blink loops skip nulls.
    /// </summary>
    private Renderer[] myRends;
    /// <summary>
    /// Tells the locally owned copy from remote copies in trigger and skill code.
    /// </summary>
    private PhotonView pView;
	private MultiConnector mc;

    /// <summary>
    /// Latest shield instance; PlayAnimGiant resizes its particles if it still exists.
    /// </summary>
    private GameObject shield;

    /// <summary>
    /// base.Start runs first, then the PhotonView and the per-child renderer array are cached for
    /// Blink.
    /// </summary>
    public override void Start()
    {
        base.Start();
        pView = GetComponent<PhotonView>();
        Transform[] myTrs = gameObject.GetComponentsInChildren<Transform>();
        myRends = new Renderer[myTrs.Length];
        for (int i = 0; i < myTrs.Length; i++)
        {
            myRends[i] = myTrs[i].GetComponent<Renderer>();
        }
    }
    public void PlayBlink()
    {
        // The string form of StartCoroutine passes only blinkTime; the respawn sound plays with
        // the flashing.
        StartCoroutine("Blink", blinkTime);
		SoundManager.instance.ReSpwanSoundPlay();
    }

    /// <summary>
    /// Toggles every cached renderer off and on, 0.1 s each, until waitTime passes; with blinkTime
    /// 5 that is about 25 off/on cycles. While IsBlink is true, OnTriggerEnter ignores enemies.
    /// </summary>
    private IEnumerator Blink(float waitTime)
    {
        // 현재 아군 색이기 때문에 아직 반짝!
        PlayerData.instance.IsBlink = true;

        // The end time is checked only after a full off/on cycle, so renderers always finish
        // enabled and the run can go up to 0.2 s past waitTime.
        float endTime = Time.time + waitTime;
        while (Time.time < endTime)
        {
            for (int i = 0; i < myRends.Length; i++)
            {
                if (myRends[i] != null) myRends[i].enabled = false;
            }

            yield return new WaitForSeconds(0.1f);

            for (int i = 0; i < myRends.Length; i++)
            {
                if (myRends[i] != null) myRends[i].enabled = true;
            }

            yield return new WaitForSeconds(0.1f);
        }

        PlayerData.instance.IsBlink = false;   // 원래 모습 돌아옴!
    }





	// Multi Function
	public void PlayBlink(bool isMine)
	{
		StartCoroutine(Blink(blinkTime, isMine));
	}
	/// <summary>
	/// Same flashing as Blink, but PlayerData describes only the local player, so its IsBlink flag
	/// changes only when isMine; remote copies just flash.
	/// </summary>
	private	IEnumerator Blink(float waitTime, bool isMine)
	{
		if (isMine)
		{
			// 현재 아군 색이기 때문에 아직 반짝!
			PlayerData.instance.IsBlink = true;
		}
		
		float endTime = Time.time + waitTime;
		while (Time.time < endTime)
		{
			for (int i = 0; i < myRends.Length; i++)
			{
				if (myRends[i] != null) myRends[i].enabled = false;
			}
			
			yield return new WaitForSeconds(0.1f);
			
			for (int i = 0; i < myRends.Length; i++)
			{
				if (myRends[i] != null) myRends[i].enabled = true;
			}
			
			yield return new WaitForSeconds(0.1f);
		}
		
		if (isMine)
		{
			PlayerData.instance.IsBlink = false;   // 원래 모습 돌아옴!
		}
	}



	/// <summary>
	/// Wires each SkillBtn-tagged button under jController to UseSkill, using the button's own name
	/// as the skill type, and hands that name to its CoolTimeButton.
	/// </summary>
	public void Init(Main main, GameObject jController)
	{
		this.main = main;
		this.mc = mc;
		iguc = jController.GetComponent<InGameUIControl>();

		Button[] buttons = jController.GetComponentsInChildren<Button>();
		int index = 0;
        // The array length comes from the skill name count, and slots fill in the order
        // GetComponentsInChildren returns the buttons.
        skillButtons = new Button[PlayerData.instance.GetSkillNames().Length];
		foreach (Button btn in buttons)
		{
			if (btn.CompareTag("SkillBtn"))
			{
				// Per-iteration locals give each listener lambda its own name and button instead
				// of a shared loop variable.
				string skillName = btn.name;
				Button button = btn;
				btn.onClick.AddListener(()=>
				                        {
					UseSkill(skillName, button);
				});
				btn.GetComponent<CoolTimeButton>().Init(skillName);
				skillButtons[index] = button; index++;
			}
		}

    }

    // 캐릭터 이동 제어할때 필요함
    public override void OnControllerColliderHit(ControllerColliderHit hit)
    {
        //ControllerColliderHit에 대한 각각 메소드를 추가하고,
        //오버라이드 하지 않으면 기본적으로 FirstPersonController의 OnControllerColliderHit()를 사용하도록 한다.
        base.OnControllerColliderHit(hit);
    }

    /// <summary>
    /// In a multiplayer game only the owner's copy handles contacts and broadcasts the result.
    /// Pickups are credited and removed; enemies are ignored while blinking, destroyed while Power
    /// or Giant is active, and otherwise count as a hit on the player.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
		// 멀티일때, 다른 사람들(내가 아닌 경우는 충돌 이벤트 방지.
		if (pView.isMine == false && StateManager.instance.ViewState == ViewState.MultiGame)
		{
			return;
		}
		
        if (other.CompareTag("EarnObject"))
        {
            // Colliders tagged EarnObject are expected to carry an EarnObjectControl.
            EarnObjectControl eo = other.GetComponent<EarnObjectControl>();
            OnEarnObject(eo.Type, eo.earnValue);
            eo.PlaySound(1f, true);
            eo.OnPick();
			
			// 멀티일때는, 다른 사람들의 화면에도 없어짐을 알려줌!!
			if (StateManager.instance.ViewState == ViewState.MultiGame && pView.isMine)
			{
				// 무엇을 먹었는지 정보를 다른 사람들에게 보냄
				MultiConnector.ScenePhotonView.RPC("OnPickedObject", PhotonTargets.Others
				                                                  , PhotonNetwork.player.ID
				                       								, eo.ID);
			}
        }
        else if(other.CompareTag("Enemy"))
        {
            if (PlayerData.instance.IsBlink)
            {
                return;
            }

            EnemyControl ec = other.GetComponent<EnemyControl>();
            // Power or Giant breaks the enemy. In a single game a Power hit also spends the shield
            // and clears slot 0's timer, while Giant stays active.
            if (PlayerData.instance.IsPower || PlayerData.instance.IsGiant)
            {// 적을 부셔줌
				// 싱글일때
                if (StateManager.instance.ViewState == ViewState.SingleGame)
				{
					ec.DestroyObj(true, 1f);
					if (PlayerData.instance.IsPower)
					{
						// With the shield gone and IsPower cleared here, ReSetSkillTime later
						// finds no shield and changes nothing.
						Destroy(main.player.FindChild("shield").gameObject);
						// 보호막을 없앴음...
						PlayerData.instance.IsPower = false;
						CoolTimeButton cb = skillButtons[0].GetComponent<CoolTimeButton>();
						
						cb.SetSkillDuringTime(0);
						cb.SetSkillDuringImage(false);
					}
				}
				// 멀티일때
				else if(StateManager.instance.ViewState == ViewState.MultiGame)
				{
					// The enemy is hidden locally at once, then OnDestroyEnemy goes to every
					// client, this one included, with the player ID, the enemy's view ID and the
					// current IsPower value; IsPower itself is not cleared here.
					int mePpId = PhotonNetwork.player.ID;
					int otherPViewId = other.gameObject.GetComponent<PhotonView>().viewID;
					other.gameObject.SetActive(false);
					if (PlayerData.instance.IsPower)
					{
						CoolTimeButton cb = skillButtons[0].GetComponent<CoolTimeButton>();
						
						cb.SetSkillDuringTime(0);
						cb.SetSkillDuringImage(false);
					}
					
					MultiConnector.ScenePhotonView.RPC("OnDestroyEnemy", PhotonTargets.All
					                                                  , mePpId
					                                                  , otherPViewId
					                                                  , PlayerData.instance.IsPower);
 				}
            }
            else
            {// 피격됨
                // 싱글일때
   				if (StateManager.instance.ViewState == ViewState.SingleGame)
				{
					// In a single game the hit is handled directly: effects play and main is told.
					OnAttackedMe();
				}
				// 멀티일때
				else if(StateManager.instance.ViewState == ViewState.MultiGame)
				{
					// In a multiplayer game the hit is not handled here; OnAttackedCharacter is
					// sent to all clients, this one included, with the player ID and this
					// character's view ID.
					int mePpId = PhotonNetwork.player.ID;
					int playerViewId = gameObject.GetComponent<PhotonView>().viewID;
					MultiConnector.ScenePhotonView.RPC("OnAttackedCharacter", PhotonTargets.All
					                                                  , mePpId
					                                                  , playerViewId);
					
				}
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
    }

    /// <summary>
    /// Activates the named skill, then looks up its duration in SkillDuringTimes by the player's
    /// level for that slot. For example, if GetMySkillLevels()[1] is 2, Fast lasts
    /// SkillDuringTimes[2] seconds. An unmatched type leaves slot 0 and duration 0, so the expiry
    /// coroutine runs the shield branch almost at once.
    /// </summary>
    public void UseSkill(string type, Button btn)
    {
        // 스킬을 사용하면 버튼이 쿨타임 동안 활성화 되지 않게 하겠지만 혹시 버튼이 활성화가 되더라도 튕기지 않게 방어코드를 넣어줍니다.
        if (gameObject.activeSelf == false) return;
        int skillIndex = 0;
        float skillDuringTime = 0f;
		Vector3[] targetPathArray = null;
        if (type == "Power")
        {
            PlayerData.instance.IsPower = true;   // 파워가 되었음. 적을 분쇄하자!
            GameObject go = Singleton<AnimResourcesManager>.GetInstance.GetShieldPrefab();
            // The shield is parented to the player one unit up; if the player is already giant it
            // gets larger particles.
            shield = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
            shield.name = "shield";
            shield.transform.SetParent(myTransform);
            shield.transform.localPosition = new Vector3(0, 1, 0);
            ParticleSystem particle = shield.GetComponent<ParticleSystem>();
            if (PlayerData.instance.IsGiant)
            {
                particle.startSize = 1f;
            }
            skillIndex = 0;
            skillDuringTime = PlayerData.instance.SkillDuringTimes[PlayerData.instance.GetMySkillLevels()[skillIndex]];
            // Particle lifetime is the duration plus one second; a 5 s shield gives 6 s particles.
            particle.startLifetime = skillDuringTime + 1f;
            // 일정시간 지속
        }
        else if (type == "Fast")
        {
            PlayerData.instance.IsFast = true;
            SetWalkSpeed(fastWalkSpeed);
            skillIndex = 1;
            skillDuringTime = PlayerData.instance.SkillDuringTimes[PlayerData.instance.GetMySkillLevels()[skillIndex]];
            // 일정시간 지속
        }
        else if (type == "Hint")
        {
            PlayerData.instance.IsHint = true;
            Vector3 pos = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);
            
			//goodwill Prefab 호출하여 위치및 회전 후 출력

            GameObject goodwillPrefab = Singleton<AnimResourcesManager>.GetInstance.GetTeddyPrefab();
            // The helper spawns at the player's pose with a Rigidbody. PlayHint returns its path,
            // which the RPC below sends so remote copies follow the same route; the helper is
            // destroyed when the skill ends.
            GameObject go = Instantiate(goodwillPrefab, pos, myTransform.rotation) as GameObject;
            go.AddComponent<Rigidbody>();
            go.AddComponent<Teddy>();
            targetPathArray = go.GetComponent<Teddy>().PlayHint();

            // The local copy uses pet skin 0, and the remote replay in OnUseSkill uses skin 1.
            main.setTexture(go, CharacterSkinSets.GetPetSkin(0));
            go.transform.SetParent(main.GameSceneObjects.transform);
            skillIndex = 2;
            skillDuringTime = PlayerData.instance.SkillDuringTimes[PlayerData.instance.GetMySkillLevels()[skillIndex]];
            Destroy(go, skillDuringTime);
        }
        else if(type == "Giant")
        {
            PlayerData.instance.IsGiant = true;
            skillIndex = 3;
            skillDuringTime = PlayerData.instance.SkillDuringTimes[PlayerData.instance.GetMySkillLevels()[skillIndex]];
            // 인스턴트 커짐
            string animType = "Giant";
            // Growth starts a frame later through SkillAnimPlay; shrinking waits for
            // ReSetSkillTime.
            StartCoroutine(SkillAnimPlay(type, animType));
        }

		PlaySkillUseAnim(main, pView.isMine);

        // Expiry is scheduled before the button's cooldown restarts and shows the duration.
        StartCoroutine(ReSetSkillTime(skillDuringTime, skillIndex, btn));
        btn.GetComponent<CoolTimeButton>().ResetCoolTime();
        btn.GetComponent<CoolTimeButton>().SetSkillDuringTime(skillDuringTime);
		
		if (StateManager.instance.ViewState == ViewState.MultiGame)
		{
			int playerViewId = gameObject.GetComponent<PhotonView>().viewID;
			// targetPathArray is null for every skill but Hint.
			MultiConnector.ScenePhotonView.RPC("OnUseSkill", PhotonTargets.Others, type, skillDuringTime, playerViewId, targetPathArray);
		}
    }

	/// <summary>
	/// Sound is at full volume in a single game or for the local player; a remote copy uses
	/// main.GetMulti3DSoundVolume. The glitter spawns one scale-height above the position, follows
	/// the player as a child and is removed after 2 s.
	/// </summary>
	private void PlaySkillUseAnim(Main main, bool isMine)
	{
		// 싱글이면 무조건 소리를 들을 수 있다.
		if (StateManager.instance.ViewState == ViewState.SingleGame)
		{
			SoundManager.instance.MagicUseSoundPlay(1f, isMine);
		}
		// 내 것이면 무조건 소리 들을 수 있다.
		else if (isMine)
		{
			SoundManager.instance.MagicUseSoundPlay(1f, isMine);   
		}
		// 내 것이 아니면 거리에 따른 볼륨을 계산해야 한다.
		else
		{
			float soundVolume = main.GetMulti3DSoundVolume();
			SoundManager.instance.MagicUseSoundPlay(soundVolume, isMine);
		}

        Vector3 pos = new Vector3(myTransform.position.x, myTransform.position.y + myTransform.localScale.y, myTransform.position.z);
        GameObject go = Singleton<AnimResourcesManager>.GetInstance.GetGlitterPrefab4();
        GameObject glitter = Instantiate(go, pos, Quaternion.identity) as GameObject;
        glitter.transform.parent = myTransform;
        Destroy(glitter, 2.0f);
	}

    #region 거인 애니메이션 관련 코드
    /// <summary>
    /// Waits for the end of the frame, then performs one lerp step; only skillType "Giant" does
    /// anything. animType "Giant" grows the player, and any other value shrinks it.
    /// </summary>
    private IEnumerator SkillAnimPlay(string skillType, string animType)
    {
        // 한프레임 쉬고
        if (skillType == "Giant")
        {
            yield return new WaitForEndOfFrame();

            PlayAnimGiant(animType);
        }
    }

    /// <summary>
    /// Performs one lerp step and reschedules itself through SkillAnimPlay until x is within 0.01
    /// of the target, giving a per-frame loop. From 0.5 toward 0.9 at 5% per step, the gap of 0.4
    /// drops under 0.01 after about 72 steps.
    /// </summary>
    private void PlayAnimGiant(string animType)
    {
        Vector3 lerpScale = Vector3.zero;
        if (animType == "Giant")
        {
            lerpScale = giantScale;
        }
        else
        {
            lerpScale = normalScale;
        }

        myTransform.localScale = Vector3.Lerp(myTransform.localScale, lerpScale, Time.deltaTime * animSpeed);

        // 커짐
        if (Mathf.Abs(myTransform.localScale.x - lerpScale.x) < 0.01f)
        {
            // Only the shrink snaps exactly to normalScale and clears IsGiant, so IsGiant stays
            // true through the whole shrink.
            if (animType == "Normal")
            {
                PlayerData.instance.IsGiant = false;
                myTransform.localScale = lerpScale;
            }
            // A destroyed shield tests false here. A live shield restarts with particle size
            // scale.y + 0.1 to match the new body size.
            if (shield)
            {
                ParticleSystem particle = shield.GetComponent<ParticleSystem>();
                particle.Clear();
                particle.startSize = myTransform.localScale.y + 0.1f;
                particle.Play();
            }
        }
        else
        {
            StartCoroutine(SkillAnimPlay("Giant", animType));
        }
    }
    #endregion

    /// <summary>
    /// Waits out the skill's duration, then undoes it by slot. The shield branch clears IsPower
    /// only if the shield still exists, and the Giant branch starts the shrink.
    /// </summary>
    private IEnumerator ReSetSkillTime(float wtime, int skillIndex, Button btn)
    {
        yield return new WaitForSeconds(wtime);

        if (skillIndex == 0)
        {
            // 보호막
            Transform shield = myTransform.FindChild("shield");
            if (shield != null)
            {
                Destroy(shield.gameObject);
                PlayerData.instance.IsPower = false;
            }
        }
        else if (skillIndex == 1)
        {
            // 빨리달리기
            PlayerData.instance.IsFast = false;
            SetWalkSpeed(normalWalkSpeed);
        }
        else if (skillIndex == 2)
        {
            // 도우미
            PlayerData.instance.IsHint = false;
        }
        else if (skillIndex == 3)
        {
            // 거인
            string animType = "Normal";
            StartCoroutine(SkillAnimPlay("Giant", animType));
        }
    }

    /// <summary>
    /// 획득물을 섭취했을 때, gold와 gem의 상태를 갱신하는 코드
    /// </summary>
    /// <param name="type">획득물 타입 </param>
    /// <param name="value">획득물 수치</param>
    public void OnEarnObject(string type, int value)
    {
        if (type == "coin")
        {
            PlayerData.instance.EarnGold += value;
            int gold = main._dataSet.getGoldES2() +  value;
            iguc.SetGoldText(gold.ToString());
            main._dataSet.setGoldES2(gold);
        }
        else if (type == "gem")
        {
            PlayerData.instance.EarnGem += value;
            int gem = main._dataSet.getGemES2() +  value;
            iguc.SetGemText(gem.ToString());
            main._dataSet.setGemES2(gem);
        }
		
		if (StateManager.instance.ViewState == ViewState.MultiGame)
		{
		}
    }

    /// <summary>
    /// Single-game hit: glitter and shards at full volume, then main processes the hit.
    /// </summary>
    public void OnAttackedMe()
    {
        PlayDestroyGlitter();
        FlagmentsPlay(1f, true);

		main.OnAttackedPlayer(this);
    }

	/// <summary>
	/// Multiplayer hit replay: shard sound is at full volume only for the owner; other clients
	/// scale it by distance.
	/// </summary>
	public void OnAttackedMe(Main main, bool isMine)
	{
		PlayDestroyGlitter();
		
		// 내 것이면 무조건 소리 들을 수 있다.
		if (isMine)
		{
			FlagmentsPlay(1f, isMine);   
		}
		// 내 것이 아니면 거리에 따른 볼륨을 계산해야 한다.
		else
		{
			float soundVolume = main.GetMulti3DSoundVolume();
			FlagmentsPlay(soundVolume, isMine);
		}
		
		main.OnAttackedPlayer(this, isMine);
	}
	
	/// <summary>
	/// Unlike the cast glitter, this one is not parented, so it stays where the hit happened for 2
	/// s.
	/// </summary>
	void PlayDestroyGlitter()
	{
		Vector3 pos = new Vector3(myTransform.position.x, myTransform.position.y + myTransform.localScale.y, myTransform.position.z);
		GameObject go = Singleton<AnimResourcesManager>.GetInstance.GetGlitterPrefab5();
		GameObject glitter = Instantiate(go, pos, Quaternion.identity) as GameObject;
		Destroy(glitter, 2.0f);
	}
	
    /// <summary>
    /// Plays the crash sound and spawns shards at the player's feet. Children item1 and item2 get
    /// random opaque colors and start size 0.1, and the whole effect is removed after 5 s.
    /// </summary>
    private void FlagmentsPlay(float vol, bool isMine)
    {
        SoundManager.instance.BlockCrashSoundPlay(vol, isMine);
        GameObject go = Singleton<AnimResourcesManager>.GetInstance.GetFlagmentsPrefab();
        GameObject flagments = Instantiate(go, myTransform.position, Quaternion.identity) as GameObject;

        ParticleSystemRenderer rPs = flagments.transform.FindChild("item1").transform.GetComponent<ParticleSystemRenderer>();
        byte r1 = (byte)UnityEngine.Random.Range(0, 255);
        byte g1 = (byte)UnityEngine.Random.Range(0, 255);
        byte b1 = (byte)UnityEngine.Random.Range(0, 255);
        rPs.material.color = new Color32(r1, g1, b1, 255);

        ParticleSystem ps1 = flagments.transform.FindChild("item1").transform.GetComponent<ParticleSystem>();
        ps1.startSize = 0.1f;

        ParticleSystemRenderer rPs2 = flagments.transform.FindChild("item2").transform.GetComponent<ParticleSystemRenderer>();
        byte r2 = (byte)UnityEngine.Random.Range(0, 255);
        byte g2 = (byte)UnityEngine.Random.Range(0, 255);
        byte b2 = (byte)UnityEngine.Random.Range(0, 255);
        rPs2.material.color = new Color32(r2, g2, b2, 255);

        ParticleSystem ps2 = flagments.transform.FindChild("item2").transform.GetComponent<ParticleSystem>();
        ps2.startSize = 0.1f;

        Destroy(flagments, 5.0f);
    }

    /// <summary>
    /// Removes the listeners Init added; coroutines are stopped only when Init has run.
    /// </summary>
    void OnDestroy()
    {
        if (skillButtons != null)
        {
            for (int i = 0, count = skillButtons.Length; i < count; i++)
            {
                skillButtons[i].onClick.RemoveAllListeners();
            }

            StopAllCoroutines();
        }
    }

    void OnDiable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Clears all four skill flags, moves the player to the start, restores normal speed and scale,
    /// and marks the maze as not entered; IsBlink and running coroutines are left as they are.
    /// </summary>
    public void SetInitializePlayer()
    {
        PlayerData.instance.IsFast = false;
        PlayerData.instance.IsGiant = false;
        PlayerData.instance.IsPower = false;
        PlayerData.instance.IsHint = false;

        SetInitializePosition();
        SetWalkSpeed(normalWalkSpeed);
        myTransform.localScale = normalScale;
        GameData.instance.IsPlayerEnterMaze = false;
    }

    /// <summary>
    /// Same reset as SetInitializePlayer, but keeps the position and the maze flag.
    /// </summary>
    public void SetRevivalPlayer()
    {
        PlayerData.instance.IsFast = false;
        PlayerData.instance.IsGiant = false;
        PlayerData.instance.IsPower = false;
        PlayerData.instance.IsHint = false;

        SetWalkSpeed(normalWalkSpeed);
        myTransform.localScale = normalScale;
    }
    /// <summary>
    /// Replays another client's skill cast on this copy. No PlayerData flag changes and no expiry
    /// coroutine runs; the shield and the helper are removed by timed Destroy calls, and Fast and
    /// Giant only play the cast effect.
    /// </summary>
    public void OnUseSkill(string type, float skillDuringTime, Main main, Vector3[] targetPathArray, bool isMine)
    {
        int index = 0;
        if (type == "Hint")
        {
            Vector3 pos = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);
			//goodwill Prefab 호출하여 위치및 회전 후 출력
			GameObject goodwillPrefab = Singleton<AnimResourcesManager>.GetInstance.GetTeddyPrefab();
            GameObject go = Instantiate(goodwillPrefab, pos, myTransform.rotation) as GameObject;
            go.AddComponent<Rigidbody>();
            go.AddComponent<Teddy>();
            go.GetComponent<Teddy>().PlayHint(targetPathArray);

            main.setTexture(go, CharacterSkinSets.GetPetSkin(1));
            go.transform.SetParent(main.GameSceneObjects.transform);
            index = 2;
            Destroy(go, skillDuringTime);
        }
        else if (type == "Fast")
        {
		}
        else if (type == "Power")
        {
            GameObject go = Singleton<AnimResourcesManager>.GetInstance.GetShieldPrefab();
            shield = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
            shield.name = "shield";
            shield.transform.SetParent(myTransform);
            shield.transform.localPosition = new Vector3(0, 1, 0);
            ParticleSystem particle = shield.GetComponent<ParticleSystem>();
            particle.startLifetime = skillDuringTime + 1f;
            // IsGiant describes only the local player, so giant size is judged from this copy's
            // own scale.
            if (myTransform.localScale.y > normalScale.y)
            {
                particle.startSize = 1f;
            }
            Destroy(shield, skillDuringTime);
        }
        else if (type == "Giant")
        {}

		PlaySkillUseAnim(main, isMine);
    }
}
