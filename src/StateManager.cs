/*
 * Holds global game state as a lazily created shared instance. The play, game-over and ready flags
 * are plain get/set properties with no checks on transitions, and the current ViewState is kept
 * the same way. The flags start false when the instance is created.
 */
using UnityEngine;

public class StateManager
{
    private ViewState _viewState;
    
    private bool isGaming;
    private bool isGameOver;
    private bool isWin;
    private bool isReadyMine;
    private bool isReadyOther;

    private static StateManager s_instance = null;

    // 생성자
    public static StateManager instance
    {
        get
        {
            // init runs only when the instance is first created, so nothing in this class resets
            // the flags afterwards; callers must set them back themselves.
            if (s_instance == null)
            {
                s_instance = new StateManager();
                s_instance.init();
            }
            return s_instance;
        }
    }

    private void init()
    {
        isGaming = false;
        isGameOver = false;
        isReadyMine = false;
        isReadyOther = false;
    }

    public bool IsGaming    
    {
        get { return isGaming; }
        set { isGaming = value; }
    }

    public bool IsGameOver
    {
        get { return isGameOver; }
        set { isGameOver = value; }
    }

    public bool IsReadyMine
    {
        set { isReadyMine = value; }
        get { return isReadyMine; }
    }

    public bool IsReadyOther
    {
        set { isReadyOther = value; }
        get { return isReadyOther; }
    }

    public ViewState ViewState
    {
        set { _viewState = value; }
        get { return _viewState; }
    }

}
