/*
 * Connects the game's static events to handlers on the components it works with, so MovePlayer and
 * MenuManager can raise them without holding references to those components. Awake collects the
 * components: most from this same GameObject, the camera mover from GameManager.mainCamera and the
 * player mover from GameManager.Player. OnEnable adds the handlers and OnDisable removes them
 * again, and three extra eye handlers are added only when the saved selected character's name
 * contains MovedEye.
 */
using UnityEngine;
using DG.Tweening;

namespace HopIn
{
    public class EventManager : MonoBehaviour
    {
        //references
        Looper looper;
        MenuManager menuManeger;
        GameManager gameManager;
        MovePlayer moveBall;
        MoveCamera moveCamera;
        CharactersCtrl charCtrl;
        AudioManager audioManager;
        Parallax parallax;

        void Awake()
        {
            looper = GetComponent<Looper>();
            menuManeger = GetComponent<MenuManager>();
            gameManager = GetComponent<GameManager>();
            audioManager = GetComponent<AudioManager>();
            moveCamera = gameManager.mainCamera.GetComponent<MoveCamera>();
            // GameManager.Player must already be assigned when this Awake runs, or this lookup
            // throws.
            moveBall = gameManager.Player.GetComponent<MovePlayer>();
            charCtrl = GetComponent<CharactersCtrl>();
            parallax = GetComponent<Parallax>();
        }

        void OnEnable()
        {
            // The events are static, so they outlive this object, and each handler added here
            // needs its matching removal in OnDisable. Handlers on one event run in the order they
            // were added, so on game over the menu is shown before the looper and the camera
            // react.
            MovePlayer.OnLoopItemps += looper.NewLoopObjPos;
            MovePlayer.OnScoreUp += menuManeger.ShowScore;
            MovePlayer.OnGameOver += menuManeger.ShowGameOverMenu;
            MovePlayer.OnGameOver += looper.GameOver;
            MovePlayer.OnGameOver += moveCamera.ShakeCamera;
            MovePlayer.OnHop += charCtrl.Hop;
            MenuManager.OnRestart += charCtrl.MoveBallReload;
            MenuManager.OnRestart += looper.GameObjInitPos;
            MenuManager.OnRestart += audioManager.ReloadPlayerAudio;
            MenuManager.OnRestart += parallax.ChangeRigid;

            // The saved choice is read only when the component is enabled, so a character change
            // takes effect on the eye handlers after the next disable and enable.
            if(PlayerPrefs.GetString(gameManager.strSelectedCharacter).Contains("MovedEye"))
            {
                MovePlayer.OnGameOver += charCtrl.EyeDeactive;
                MovePlayer.OnEyeInCircle += charCtrl.EyeInCenter;
                MenuManager.OnRestart += charCtrl.EyeSetUpInitProperties;
            }
        }

        void OnDisable()
        {
            MovePlayer.OnLoopItemps -= looper.NewLoopObjPos;
            MovePlayer.OnScoreUp -= menuManeger.ShowScore;
            MovePlayer.OnHop -= charCtrl.Hop;
            MovePlayer.OnGameOver -= menuManeger.ShowGameOverMenu;
            MovePlayer.OnGameOver -= looper.GameOver;
            MovePlayer.OnGameOver -= moveCamera.ShakeCamera;
            MenuManager.OnRestart -= charCtrl.MoveBallReload;
            MenuManager.OnRestart -= looper.GameObjInitPos;
            MenuManager.OnRestart -= audioManager.ReloadPlayerAudio;
            MenuManager.OnRestart -= parallax.ChangeRigid;

            // Removing a handler that is not attached does nothing, so the eye handlers are
            // removed whatever character is chosen now.
            MovePlayer.OnGameOver -= charCtrl.EyeDeactive;
            MovePlayer.OnEyeInCircle -= charCtrl.EyeInCenter;
            MenuManager.OnRestart -= charCtrl.EyeSetUpInitProperties;
        }

    }
}
