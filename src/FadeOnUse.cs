/*
 * After any touch or mouse click, sets the two tutorial section images and labels to white with
 * near-zero alpha, so they become almost invisible but stay in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOnUse : MonoBehaviour
{
    [SerializeField]
    Image imgMoveSection;
    [SerializeField]
    Image imgJumpSection;
    [SerializeField]
    Text txtMoveSection;
    [SerializeField]
    Text txtJumpSection;

    void Update()
    {
        if(Input.touchCount > 0 || Input.GetMouseButtonDown(0))
        {
            Color c = Color.white;
            c.a = 0.003f;
            imgMoveSection.color = c;
            imgJumpSection.color = c;
            txtMoveSection.color = c;
            txtJumpSection.color = c;
        }   
    }
}
