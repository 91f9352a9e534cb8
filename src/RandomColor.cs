using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles a button's normal color through seven fixed colors, one step every selectColorTime
/// seconds, from a coroutine started in Start that never exits on its own.
/// </summary>
public class RandomColor : MonoBehaviour {

    public float selectColorTime = 1f;
    Button thisButton;

    List<Color> colorList;
    int index_color;

    // Start is called before the first frame update
    void Start() {
        colorList = new List<Color>() { Color.red, Color.yellow, Color.green, Color.white, Color.blue, Color.cyan, Color.magenta };

        thisButton = gameObject.GetComponent<Button>();

        StartCoroutine(SelectColor());
    }

    // Update is called once per frame
    void Update() {
    }

    IEnumerator SelectColor() {
        while (true)
        {
            yield return new WaitForSeconds(selectColorTime);
            if (index_color < colorList.Count)
            {
                var colors = thisButton.colors;
                colors.normalColor = colorList[index_color];

                thisButton.colors = colors;

                index_color++;
            }
            else
            {
                // Reaching the end only resets the index, so wrapping costs one extra interval:
                // after magenta, one tick changes nothing and the next sets red again.
                index_color = 0;
            }

        }
    }
}
