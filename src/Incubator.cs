/*
 * Counts down one incubator's remaining time each frame and shows it as mm:ss and as a filling
 * image; once time runs out, it hides these visuals.
 */
using UnityEngine;
using UnityEngine.UI;


public class Incubator : MonoBehaviour
{
    public float totalTime;
    public float currentTime;

    public Text timeText;
    public Image timeImage;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;

            int min = ((int)currentTime / 60);
            int sec = ((int)currentTime % 60);

            timeText.text = string.Format("{0:00}:{1:00}", min, sec);
            // The fill grows from 0 to 1 as time passes: a total of 600 and a current of 150 give
            // |0.25 - 1| = 0.75.
            timeImage.fillAmount = Mathf.Abs((currentTime / totalTime) - 1);
        }
        else
        {
            timeText.enabled = false;
            timeImage.gameObject.SetActive(false);
            gameObject.GetComponent<Image>().enabled = false;
        }
    }
}
