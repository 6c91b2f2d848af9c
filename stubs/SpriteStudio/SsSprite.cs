// Stand-in for the SpriteStudio plug-in: a sprite component that holds the animation given to it; nothing is played.
using UnityEngine;

public class SsAnimation
{
}

public class SsSprite : MonoBehaviour
{
	public SsAnimation Animation;
}
