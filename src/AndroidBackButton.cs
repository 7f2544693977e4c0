/*
 * Makes the Escape key, which is the Android back key, click this Button while it is interactable;
 * when a BaseScene is found under the hierarchy root, the click also needs SceneMgr to give that
 * scene back-button priority.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class AndroidBackButton : MonoBehaviour
{
    public BaseScene MyParentScene { get; private set; }
    public Button MyButton { get; private set; }

    private void Awake()
    {
        MyButton = GetComponent<Button>();
        MyParentScene = gameObject.transform.root.gameObject.GetComponentInChildren<BaseScene>();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && MyButton.IsInteractable())
        {
            if (MyParentScene != null && !Singleton<SceneMgr>.Instance.IsBackButtonPriority(MyParentScene)) { return; }
            gameObject.GetComponent<Button>().onClick.Invoke();
        }
    }
}
