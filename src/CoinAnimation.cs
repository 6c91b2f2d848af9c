/*
 * Flies one coin sprite through four steps chosen by animationStep, spinning it on all axes every
 * frame. StartAnimation resets the timers, picks random values and activates the object, so a
 * single coin can be replayed. The coin first waits unseen, then eases out to a random point above
 * its start. After a pause it eases in to a fixed target, then it hides itself and passes its gold
 * amount to GetGoldAnimation.AddGetGold. The coin sound plays when the coin appears and again when
 * it arrives.
 */
using UnityEngine;
using ScottGarland;
using static net.talvira.cs.game.IndependentModules.Easing;

public class CoinAnimation : MonoBehaviour
{
  private int animationStep = 0;
  private float joinWaitTimeSetting = 0f;
  private float firstWait = 0f;
  private float toJoinTimeSetting = 0.5f;
  private float toJoinTime = 0.5f;
  private float joinWaitTime = 0.1f;
  private float toLastTimeSetting = 0.5f;
  private float toLastTime = 0.5f;
  private float rotateX = 300f;
  private float rotateY = 100f;
  private float rotateZ = 50f;
  private Vector3 startPosition = new Vector3();
  private Vector3 joinPosition = new Vector3();
  /// <summary>
  /// Fixed screen point where every coin ends its flight.
  /// </summary>
  private Vector3 lastPosition = new Vector3(480f, 200f, 0f);
  private BigInteger getGold = new BigInteger("0");

  void Start()
  {
  }

  void Update()
  {
    // Spin rates are in degrees per second, re-randomized on each StartAnimation.
    transform.Rotate(Time.deltaTime * rotateX, Time.deltaTime * rotateY, Time.deltaTime * rotateZ);

    switch (animationStep)
    {
      case 0:
        this.Step0();
        break;
      case 1:
        this.Step1();
        break;
      case 2:
        this.Step2();
        break;
      case 3:
        this.Step3();
        break;
    }
  }

  public void StartAnimation(Vector3 start, BigInteger gold)
  {
    this.startPosition = start;
    this.transform.localPosition = this.startPosition;
    this.toLastTimeSetting = Random.Range(0.4f, 0.9f);

    this.animationStep = 0;
    this.toJoinTime = this.toJoinTimeSetting;
    this.toLastTime = this.toLastTimeSetting;
    // The pause setting is 0, so step 2 normally lasts a single frame.
    this.joinWaitTime = this.joinWaitTimeSetting;
    this.GetComponent<UISprite>().alpha = 0f;
    this.firstWait = Random.Range(0f, 0.4f);
    this.gameObject.SetActive(true);
    this.rotateX = Random.Range(200f, 400f);
    this.rotateY = Random.Range(50f, 150f);
    this.rotateZ = Random.Range(25f, 75f);
    // The integer ranges exclude their upper bound, so the join point lies -100 to 99 units across
    // and 100 to 299 units above the start.
    this.joinPosition = new Vector3(this.startPosition.x + Random.Range(-100, 100), this.startPosition.y + Random.Range(100, 300), 0f);
    this.getGold = gold;
  }

  public void Step0()
  {
    this.firstWait -= Time.deltaTime;
    if (this.firstWait > 0f)
    {
      return;
    }
    this.GetComponent<UISprite>().alpha = 1f;
    this.animationStep = 1;
    Sound.FarmCoin();
  }

  public void Step1()
  {
    this.toJoinTime -= Time.deltaTime;
    if (this.toJoinTime < 0f)
    {
      this.animationStep = 2;
      return;
    }

    // Each axis is eased separately, passing elapsed time, start, distance to travel and total
    // duration.
    float x = QuadraticOut.Invoke(this.toJoinTimeSetting - this.toJoinTime, this.startPosition.x, this.joinPosition.x - this.startPosition.x, this.toJoinTimeSetting);
    float y = QuadraticOut.Invoke(this.toJoinTimeSetting - this.toJoinTime, this.startPosition.y, this.joinPosition.y - this.startPosition.y, this.toJoinTimeSetting);

    this.transform.localPosition = new Vector3(x, y, 0f);
  }

  public void Step2()
  {
    this.joinWaitTime -= Time.deltaTime;
    if (this.joinWaitTime < 0f)
    {
      this.animationStep = 3;
      return;
    }
  }

  public void Step3()
  {
    this.toLastTime -= Time.deltaTime;
    if (this.toLastTime < 0f)
    {
      this.gameObject.SetActive(false);
      // Deactivating stops further Update calls, so the gold is credited once per StartAnimation.
      GetGoldAnimation.AddGetGold(this.getGold);
      Sound.FarmCoin();
      return;
    }

    float x = QuadraticIn.Invoke(this.toLastTimeSetting - this.toLastTime, this.joinPosition.x, this.lastPosition.x - this.joinPosition.x, this.toLastTimeSetting);
    float y = QuadraticIn.Invoke(this.toLastTimeSetting - this.toLastTime, this.joinPosition.y, this.lastPosition.y - this.joinPosition.y, this.toLastTimeSetting);
    this.transform.localPosition = new Vector3(x, y, 0f);

  }
}
