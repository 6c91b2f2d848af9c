/*
 * Animates one farm animal's sprite, which is inactive until Init supplies factory data and then
 * moves between an idle state and short random walks. Every sprite name is built as imageFileName,
 * an underscore, the state's image name, an underscore and a frame number. An idle animal counts
 * down a wait, picks a direction and speed, then walks while showing a two-frame cycle. Each step
 * goes through walk, which keeps the position inside a diamond-shaped area. Reaching that edge or
 * running out of walk time ends the walk and starts a new 5 to 10 second wait. A harvest-ready
 * flag overrides all of this with a fixed sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using FarmScene;


public class AnimalAnimation : MonoBehaviour
{

  /// <summary>
  /// Assigned only in Init; while it is null Update returns at once, so nothing animates or moves.
  /// </summary>
  private FarmSetting.RealFactoryData factoryData;

  public string imageFileName = string.Empty;

  public string walkImageName = string.Empty;
  public int walkImageFrameCount = 0;
  public string stayImageName = string.Empty;
  public int stayImageFrameCount = 0;
  public string enableHervestImageName = string.Empty;
  public int enableHervestImageFrameCount = 0;

  /// <summary>
  /// Set per animal by AnimalArea.SetHervestStatus; while true, Update shows the first harvest
  /// frame each frame and skips all walking and idle logic.
  /// </summary>
  public bool isEnableHarvest = false;

  private bool isWalking = false;

  private float walkingFrameAnimationTime = 0f;
  private float stayFrameAnimationTime = 0f;

  static Dictionary<string, int> os;

  private float walkWait = 1.0f;
  private float walkingTime = 1.0f;
  private float walkingFrameMaxAnimationTime = 0.5f;
  private int stayFrameAnimationFrame = 1;
  private float stayFrameMaxAnimationTime = 0.1f;

  private float walkSpeedX = 80f;
  private float walkSpeedY = 30f;
  private float directionX = 1f;
  private float directionY = 1f;

  /// <summary>
  /// Defaults used only when Init's id switch matches none of its cases.
  /// </summary>
  private Vector3 walkAreaCenter = new Vector3(0f, -31f, 0f);
  private float walkAreaX = 219f;
  private float walkAreaY = 117f;

  void Start()
  {

  }

  private void Update()
  {
    if (factoryData == null)
    {
      return;
    }

    if (isEnableHarvest)
    {
      GetComponent<UISprite>().spriteName = imageFileName + "_" + enableHervestImageName + "_1";
      return;
    }

    // In farm light mode the animal stays frozen on its current sprite and position.
    if (UserData.GetFarmLightMode()) return;

    if (isWalking)
    {
      walkingFrameAnimationTime += Time.deltaTime;
      if (walkingFrameAnimationTime > walkingFrameMaxAnimationTime)
      {
        walkingFrameAnimationTime = 0f;
      }
      // The walk cycle is 0.5 s: frame 1 shows in the first 0.25 s and frame 2 in the rest, then
      // the timer wraps to zero.
      if (walkingFrameAnimationTime < (walkingFrameMaxAnimationTime / 2f))
      {
        GetComponent<UISprite>().spriteName = imageFileName + "_" + walkImageName + "_1";
      }
      else
      {
        GetComponent<UISprite>().spriteName = imageFileName + "_" + walkImageName + "_2";
      }

      walkingTime -= Time.deltaTime;

      bool hitWall = this.walk(walkSpeedX * directionX, walkSpeedY * directionY);

      // The walk stops on whichever comes first, the random 0.7 to 1.5 s walk time running out or
      // walk reporting that it clamped the position.
      if ((walkingTime < 0f) || hitWall)
      {
        isWalking = false;
        walkWait = Random.Range(5f, 10f);
        GetComponent<UISprite>().spriteName = imageFileName + "_" + stayImageName + "_1";
        return;
      }
    }
    else
    {
      walkWait -= Time.deltaTime;
      if (walkWait < 0f)
      {
        isWalking = true;
        walkingTime = Random.Range(0.7f, 1.5f);
        walkingFrameAnimationTime = 0f;
        stayFrameAnimationTime = 0f;
        Vector3 currentPosition = this.transform.localPosition;
        // The bounce test uses half of walkAreaY around the center, a tighter band than the full
        // walkAreaY that walk clamps to. With the Init values (center y 250, height 170) an animal
        // above 335 always heads down, one below 165 always heads up, and one in between picks at
        // random.
        if (currentPosition.y > walkAreaCenter.y + (walkAreaY / 2f))
        {
          directionY = -1;
        }
        else if (currentPosition.y < walkAreaCenter.y - (walkAreaY / 2f))
        {
          directionY = 1;
        }
        else
        {
          if (Random.Range(0, 2) == 0)
          {
            directionY = -1f;
          }
          else
          {
            directionY = 1f;
          }
        }
        if (currentPosition.x > walkAreaCenter.x + (walkAreaX / 2f))
        {
          directionX = -1;
        }
        else if (currentPosition.x < walkAreaCenter.x - (walkAreaX / 2f))
        {
          directionX = 1;
        }
        else
        {
          if (Random.Range(0, 2) == 0)
          {
            directionX = -1f;
          }
          else
          {
            directionX = 1f;
          }
        }

        // Moving toward +x turns the sprite 180 degrees about Y, which mirrors it; any other
        // direction resets the rotation.
        if (directionX == 1f)
        {
          transform.eulerAngles = new Vector3(0, 180f, 0);
        }
        else
        {
          transform.eulerAngles = new Vector3(0, 0, 0);
        }

        // These use the integer overload, whose upper bound is excluded, so speeds are 5 to 9
        // units per second across and 3 to 4 up or down.
        walkSpeedX = Random.Range(5, 10);
        walkSpeedY = Random.Range(3, 5);
      }
      // Frame 2 lasts 0.2 to 0.3 s and frame 1 lasts 1.6 to 3.1 s. On the frame a walk starts,
      // this timer has just been zeroed, so it sets a stay sprite once before the walking frames
      // take over.
      stayFrameAnimationTime -= Time.deltaTime;
      if (stayFrameAnimationTime < 0f)
      {
        stayFrameAnimationTime = stayFrameMaxAnimationTime + Random.Range(0.1f, 0.2f);
        if (stayFrameAnimationFrame == 1)
        {
          stayFrameAnimationFrame = 2;
        }
        else
        {
          stayFrameAnimationFrame = 1;
          stayFrameAnimationTime = stayFrameMaxAnimationTime + Random.Range(1.5f, 3f);
        }
        // Caps the frame at the data's stay frame count, so data with a single stay frame always
        // shows frame 1.
        if (stayFrameAnimationFrame> factoryData.stayImageFrameCount)
        {
          stayFrameAnimationFrame = factoryData.stayImageFrameCount;
        }
        GetComponent<UISprite>().spriteName = imageFileName + "_" + stayImageName + "_" + stayFrameAnimationFrame;
      }
    }
  }

  public void Init(FarmSetting.RealFactoryData setFactoryData)
  {
    this.factoryData = setFactoryData;

    if (isEnableHarvest)
    {
      GetComponent<UISprite>().spriteName = imageFileName + "_" + enableHervestImageName + "_1";
    }
    else
    {
      GetComponent<UISprite>().spriteName = imageFileName + "_" + stayImageName + "_1";
    }
    // A random 0 to 2 s first wait keeps animals from all starting to walk at the same moment.
    walkWait = Random.Range(0f, 2f);

    // All four ids listed share the same area, centered at (0, 250) with half-width 200 and
    // half-height 170.
    switch (factoryData.id)
    {
      case "Sheep":
        this.walkAreaCenter = new Vector3(0f, 250f, 0f);
        this.walkAreaX = 200f;
        this.walkAreaY = 170f;
        break;
      case "Egg":
        this.walkAreaCenter = new Vector3(0f, 250f, 0f);
        this.walkAreaX = 200f;
        this.walkAreaY = 170f;
        break;
      case "Pig":
        this.walkAreaCenter = new Vector3(0f, 250f, 0f);
        this.walkAreaX = 200f;
        this.walkAreaY = 170f;
        break;
      case "Milk":
        this.walkAreaCenter = new Vector3(0f, 250f, 0f);
        this.walkAreaX = 200f;
        this.walkAreaY = 170f;
        break;
    }
  }

  /// <summary>
  /// Moves by speed times frame time and clamps to a diamond: the allowed height shrinks by
  /// walkAreaY/walkAreaX for each unit away from the center x. With the Init values the rate is
  /// 0.85, so at x = 100 the offset is 85 and y must stay between 165 and 335. At x = 0, y may
  /// range from 80 to 420, and x stays within -200 to 200. Returns true if any bound was applied.
  /// </summary>
  private bool walk(float moveX, float moveY)
  {

    Vector3 o = this.transform.localPosition;

    Vector3 c = new Vector3(o.x + (moveX * Time.deltaTime), o.y + (moveY * Time.deltaTime), 1f);

    float rate = walkAreaY / walkAreaX;
    float offset = 0f;
    bool result = false;
    offset = (c.x - walkAreaCenter.x) * rate;
    if (offset < 0f)
    {
      offset = offset * -1f;
    }
    if (c.y >= walkAreaCenter.y + walkAreaY - offset)
    {
      c = new Vector3(c.x, walkAreaCenter.y + walkAreaY - offset, 1f);
      result = true;
    }
    if (c.y <= walkAreaCenter.y - walkAreaY + offset)
    {
      c = new Vector3(c.x, walkAreaCenter.y - walkAreaY + offset, 1f);
      result = true;
    }
    if (c.x >= walkAreaCenter.x + walkAreaX)
    {
      c = new Vector3(walkAreaCenter.x + walkAreaX, c.y, 1f);
      result = true;
    }
    if (c.x <= walkAreaCenter.x - walkAreaX)
    {
      c = new Vector3(walkAreaCenter.x - walkAreaX, c.y, 1f);
      result = true;
    }

    // The z coordinate is always written as 1, whatever it was before.
    this.transform.localPosition = c;
    return result;
  }
}
