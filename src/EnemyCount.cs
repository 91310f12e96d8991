/*
 * Shows an enemy counter as "current / max" every frame and shows the victory object once the
 * count equals maxValue.
 */
using TMPro;
using UnityEngine;

public class EnemyCount : MonoBehaviour
{
    public int actualValue;
    public int maxValue;
    public TMP_Text textValue;
    public string text;
    public GameObject victoryObject;
    public bool levelIsFinished = false;
    public bool panelController = false;

    private void Update()
    {
        text = actualValue.ToString();

        textValue.text = text + " / " + maxValue.ToString();
        ActiveVictory();
    }

    public void AddValue()
    {
        actualValue++;
    }

    public void ActiveVictory()
    {
        // panelController keeps the activation from repeating on later frames while the count
        // stays at maxValue.
        if(actualValue == maxValue && !panelController)
        {
            
            panelController = true;
            levelIsFinished = true;
            victoryObject.SetActive(true);
        }
    }
}
