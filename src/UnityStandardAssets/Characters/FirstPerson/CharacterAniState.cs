/*
 * Names a character's animation states, each pinned to an explicit integer.
 */
namespace UnityStandardAssets.Characters.FirstPerson
{
    public enum CharacterAniState
    {
        Idle = 0,
        Walk = 1,
        Run = 2,
        /// <summary>
        /// Jumping is split into start, airborne and landing phases.
        /// </summary>
        JumpStart = 3,
        JumpAir = 4,
        JumpEnd = 5,

        Right = 6,
        Left = 7,
        Back = 8,
        Win = 9,
        Lose = 10,
    }
}
