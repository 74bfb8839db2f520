/*
 * Flickers a sprite by setting its alpha to a random value from 110/255 to 130/255 every 0.4
 * seconds, with each call scheduling the next.
 */
using UnityEngine;

public class AnimarLuzAlpha : MonoBehaviour
{
    [SerializeField]
	SpriteRenderer _sprite;
	float _time = 0.4f;

    // Start is called before the first frame update
    void Start()
    {
        if(!_sprite)
		{
			_sprite = GetComponent<SpriteRenderer>(); 
		}
        Invoke("ChangeIntensity",_time);    
    }

    void ChangeIntensity()
	{
		Color c = _sprite.color;
		c.a = Random.Range(110f,130f)/255f;
		_sprite.color = c;
		Invoke("ChangeIntensity",_time);
	}
}
