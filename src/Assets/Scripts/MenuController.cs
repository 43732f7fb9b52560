/*
 * Runs the main menu. It fades the screen in at Start, swaps between the menu, credits and
 * tutorial panels, and fades out before loading a scene. The FadeController is looked up in
 * OnEnable, which runs before Start. Panel swaps hide _currentRenderedObject, which Awake sets to
 * MenuObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    private FadeController _fadeController;

    public GameObject CreditsView;
    public GameObject TutorialView;
    public GameObject MenuObject;
    private GameObject _currentRenderedObject = null;


    public void Awake()
    {
        _currentRenderedObject = MenuObject;
    }
    public void OnEnable()
    {        
        _fadeController = FindObjectOfType<FadeController>();
    }

    public void Start()
    {
        _fadeController.FadeIn(3.5f);
    }

    public void StartNewGame()
    {
        // The handler is attached only for this fade. It removes itself when the fade ends and
        // then loads build index 1; without the removal, a later fade would load that scene again.
        _fadeController.OnFadeComplete += _fadeController_OnFadeComplete_StartGame;
        _fadeController.FadeOut(3.5f);
    }

    private void _fadeController_OnFadeComplete_StartGame(object sender, int e)
    {
        _fadeController.OnFadeComplete -= _fadeController_OnFadeComplete_StartGame;
        SceneManager.LoadScene(1);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
    public void ReturnToMain()
    {
        _fadeController.OnFadeComplete += _fadeController_OnFadeComplete_ReturnToMain;
        _fadeController.FadeOut(3.5f);
    }

    private void _fadeController_OnFadeComplete_ReturnToMain(object sender, int e)
    {
        _fadeController.OnFadeComplete -= _fadeController_OnFadeComplete_ReturnToMain;
        SceneManager.LoadScene(0);
    }
    public void ReturnToMainView()
    {
        _currentRenderedObject.SetActive(false);
        _currentRenderedObject = MenuObject;
        _currentRenderedObject.SetActive(true);
    }
    public void ShowCredits()
    {
        _currentRenderedObject.SetActive(false);
        _currentRenderedObject = CreditsView;
        _currentRenderedObject.SetActive(true);
    }
    public void ShowTutorial()
    {
        _currentRenderedObject.SetActive(false);
        _currentRenderedObject = TutorialView;
        _currentRenderedObject.SetActive(true);
    }
}
