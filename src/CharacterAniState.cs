using UnityEngine;

//각종 상태와 애니메이션을 정의해놓은 것
public class CharacterAniState{
	/// <summary>
	/// Integer values for the animator parameter named AniState, one for each movement or jump
	/// phase.
	/// </summary>
	public const string AnimationParamName = "AniState";
	public const int Idle = 0;
	public const int Walk = 1;
	public const int Run = 2;
	public const int JumpStart = 3;
	public const int JumpAir = 4;
	public const int JumpEnd = 5;
}
