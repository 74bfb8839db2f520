/*
 * Pulses a sprite's transparency every frame, fading alpha down to min and back up to max, with
 * min, max and vel on a 0–255 scale divided by 255 to fit Color's 0–1 alpha.
 */
using UnityEngine;

public class AnimarLuz : MonoBehaviour
{
    /// <summary>
    /// Starts false, so the first pass fades down from the sprite's current alpha.
    /// </summary>
    bool aumentar = false;

    SpriteRenderer _sprite;

    float min = 10;
    float max = 70;
    /// <summary>
    /// At 50 per second, the swing from 10 to 70 takes 1.2 seconds each way.
    /// </summary>
    float vel = 50;

    void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();
    }

    void LateUpdate()
    {
        Color c = _sprite.color;
        if( aumentar)
        {
            if( c.a < max/255)
            {
                c.a += Time.deltaTime * vel/255;
            }
            else
            {
                aumentar = false;
            }
        }
        else
        {
            if( c.a > min/255)
            {
            c.a -= Time.deltaTime * vel/255;
            }
            else
            {
                aumentar = true;
            }
        }
        _sprite.color = c;
    }
}
