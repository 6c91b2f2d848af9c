/*
 * Holds a set of animals from one factory's data, the children named Animal_1 up to Animal_n. Init
 * copies the image settings into each child's AnimalAnimation, calls its Init and stores the
 * animals. Update then redraws their layering every frame. SetHervestStatus needs Init to have run
 * first, because it reads both the factory data and the stored animals.
 */
using UnityEngine;
using System.Collections.Generic;
using FarmScene;
using ScottGarland;
using com.dornetro.unityLibraries;

public class AnimalArea : MonoBehaviour
{
  GameObject[] animals;

  Dictionary<string, Transform> cachedTransform = new Dictionary<string, Transform>();

  private Transform transformCache;

  private FarmSetting.RealFactoryData factoryData;

  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

    // Until Init builds the array, no depth sorting is done.
    if (animals == null)
    {
      return;
    }

    foreach (GameObject animalObject in animals)
    {
      // Depth is 20 plus the number of animals standing higher, so lower animals draw in front.
      // Three animals at y 10, 50 and 90 get depths 22, 21 and 20, and animals at equal y share a
      // depth.
      int standardDepth = 20;
      foreach (GameObject referenceObject in animals)
      {
        if (animalObject.transform.localPosition.y < referenceObject.transform.localPosition.y)
        {
          standardDepth++;
        }
      }
      animalObject.GetComponent<UISprite>().depth = standardDepth;
    }
  }

  public void Init(FarmSetting.RealFactoryData realFactoryData)
  {
    this.factoryData = realFactoryData;

    List<GameObject> animalList = new List<GameObject>();

    // Children are looked up by the 1-based names Animal_1 to Animal_animalCount, so the hierarchy
    // must contain at least that many.
    for (int i = 1; i <= factoryData.animalCount; i++)
    {
      animalList.Add(this.tFind("Animal_" + i).gameObject);
      this.tFind("Animal_" + i).GetComponent<AnimalAnimation>().imageFileName = factoryData.imageFileName;
      this.tFind("Animal_" + i).GetComponent<AnimalAnimation>().walkImageName = factoryData.walkImageName;
      this.tFind("Animal_" + i).GetComponent<AnimalAnimation>().stayImageName = factoryData.stayImageName;
      this.tFind("Animal_" + i).GetComponent<AnimalAnimation>().enableHervestImageName = factoryData.enableHervestImageName;
      this.tFind("Animal_" + i).GetComponent<AnimalAnimation>().walkImageFrameCount = factoryData.walkImageFrameCount;
      this.tFind("Animal_" + i).GetComponent<AnimalAnimation>().stayImageFrameCount = factoryData.stayImageFrameCount;
      this.tFind("Animal_" + i).GetComponent<AnimalAnimation>().enableHervestImageFrameCount = factoryData.enableHervestImageFrameCount;
      this.tFind("Animal_" + i).GetComponent<AnimalAnimation>().Init(factoryData);
    }

    animals = animalList.ToArray();

  }

  public void SetHervestStatus(bool isHervest)
  {
    if (factoryData == null)
    {
      return;
    }

    foreach (GameObject animalObject in animals)
    {
      animalObject.GetComponent<AnimalAnimation>().isEnableHarvest = isHervest;
    }

    // Markers go up to lastMaxAnimalCount and are named hervestObjectName plus an index. With
    // lastMaxAnimalCount 5, animalCount 3 and harvest on, markers 1 to 3 are shown at full alpha
    // and 4 to 5 are hidden; with harvest off all five are hidden.
    for (int i = 1; i <= factoryData.lastMaxAnimalCount; i++)
    {
      if (isHervest && (i <= factoryData.animalCount))
      {
        this.tFind(factoryData.hervestObjectName + "_" + i).gameObject.SetActive(true);
        this.tFind(factoryData.hervestObjectName + "_" + i).GetComponent<UISprite>().alpha = 1f;
      }
      else
      {
        this.tFind(factoryData.hervestObjectName + "_" + i).gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// GameObject.FindをOverrideするメソッド
  /// UnityのFindはかなり重いのでキャッシュを利用して高速化、キャッシュに無い時はFindする
  /// </summary>
  /// <param name="name">オブジェクト名、もしくは親を含めたオブジェクトパス</param>
  private Transform tFind(string name)
  {
    if (transformCache == null) transformCache = base.transform;
    // A name that is not found is cached as null, and entries are never refreshed, so later
    // changes to the hierarchy are not seen under an existing key.
    if (!cachedTransform.ContainsKey(name)) cachedTransform[name] = transformCache.Find(name);
    return cachedTransform[name];
  }

}
