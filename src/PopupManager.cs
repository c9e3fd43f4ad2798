/// <summary>
/// Holds, in one lazily created instance, whether a popup is showing and which PopupState it is in.
/// init marks it inactive, and State keeps the enum's default value until it is set.
/// </summary>
public class PopupManager
{
    private bool _isActive;
    private PopupState _state;

    private static PopupManager s_instance = null;
    public static PopupManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new PopupManager();
                s_instance.init();
            }

            return s_instance;
        }
    }

    private void init()
    {
        _isActive = false;
    }

    public bool IsActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public PopupState State
    {
        get { return _state; }
        set { _state = value; }
    }
}
