/*
 * String constants naming game modes, views, match outcomes and camera view modes; they are
 * compared as plain strings, so callers must use these exact values.
 */
using UnityEngine;

public class GameState {

    public const string SingleGame = "singleGame";
    public const string MultyGame = "multyGame";
    public const string TitleView = "titleView";
    public const string SelectView = "selectView";

    public const string Win = "win";
    public const string Lose = "lose";

    public const string FirstViewMode = "firstviewMode";
    public const string ThirdViewMode  = "thirdviewMode" ;
}
