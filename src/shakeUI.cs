using UnityEngine;

public class shakeUI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A fresh shake tween is requested every frame until game over.
        if(!Constants.gameOver)
        iTween.ShakeScale(gameObject, new Vector3(0.03f, 0.03f, 0.03f), 0.5f);
    }
}
