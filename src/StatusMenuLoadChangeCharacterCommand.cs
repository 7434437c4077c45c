/*
 * Runs as a command that switches the status menu to another character and waits for its loading.
 * Start refreshes the avatar of the character that is current at that moment. Update does nothing
 * while the character loader reports running work. On the first idle frame it switches the
 * character and records the model state; on the next idle frame it initialises the character or
 * model and stops. Stop runs the finish callback.
 */
namespace Briletro
{
public class StatusMenuLoadChangeCharacterCommand : ICommand
{
    StatusMenuMain _menuMain;
    StatusMenuContext _menuContext;
    LegacyUICharacterLoadAndGesture _characterLoadAndGesture;

    public delegate void FinishCallback();
    FinishCallback _finishCallBack;

    LegacyUICharacterState _characterState;

    /// <summary>
    /// 0 until the character switch has run, then 1 for the initialisation step.
    /// </summary>
    int _step = 0;

    int _nextCharaIndex;

    public StatusMenuLoadChangeCharacterCommand( int nextCharaIndex, StatusMenuMain menuMain , StatusMenuContext menuContext , LegacyUICharacterLoadAndGesture characterLoadAndGesture , FinishCallback callBack )
    {
        _menuContext = menuContext;
        _menuMain = menuMain;
        _characterLoadAndGesture = characterLoadAndGesture;
        _finishCallBack = callBack;
        _nextCharaIndex = nextCharaIndex;
    }

    public override void Start()
    {
        base.Start();

        _menuContext.updateAvatar.UpdateHumanAvatarByCharacter( _menuContext.currentCharacter , true , 
            _menuContext.masterDatas,_menuContext.saveData,_menuContext.userData );
    }

    /// <summary>
    /// The callback fires on every call to Stop, including the one Update makes after
    /// initialisation.
    /// </summary>
    public override void Stop()
    {
        base.Stop();

        if ( _finishCallBack != null )
        {
            _finishCallBack();
        }
    }

    public override void Update()
    {
        // Both steps wait for a frame where the loader has no running work, so each may be delayed
        // across many frames.
        if ( _characterLoadAndGesture.characterLoader.GetRunCount() == 0 )
        {
            if ( _step == 0 )
            {
                _menuMain.UpdateCharacter( _nextCharaIndex );

                // The readiness check must follow UpdateCharacter so it reads the newly selected
                // current character.
                _characterState = _characterLoadAndGesture.CheckModelReady( _menuContext.currentCharacter , _menuContext.saveData , _menuContext.fieldContext.characterManager );
                
                _step++;
            }
            else
            {
                // A state other than these two needs no initialisation, and the command stops
                // directly.
                if (_characterState == LegacyUICharacterState.WaitLoadCharacterRequest)
                {
                    _menuContext.currentCharacter.SetWeaponVisible( true );
                    _menuContext.currentCharacter.SetVisibleMotionWeapon( true );
                    _menuContext.currentCharacter.SetVisibleMotionAccessory( true );
                    _menuContext.currentCharacter.SetVisibleMotionHead( true );

                    _characterLoadAndGesture.InitCurrentCharacter();
                }
                else if (_characterState == LegacyUICharacterState.WaitLoadModelRequest)
                {
                    _characterLoadAndGesture.InitCurrentModel();
                }

                Stop();
            }
        }
    }
}

}
