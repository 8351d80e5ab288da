/*
 * Static helpers for a Unity game: enum-to-animator-hash conversion, depth-first searches over
 * Transform hierarchies, random positions and directions, box range checks, grid snapping,
 * screen-to-world plane conversion, scene object lookups, and recursive directory copy and delete.
 * Almost every method is stateless and independent of the others. The one piece of shared state is
 * the static list that DontDestroyOnLoad fills and DestoryDontDestroyOnLoad empties, so those two
 * are meant to be used as a pair. The hierarchy searches walk children in pre-order, finishing a
 * child's whole subtree before moving to its next sibling, and none of them examine the parent
 * passed in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class MyUtil
{
    /// <summary>
    /// Objects registered through DontDestroyOnLoad; being static, it outlives scene loads and
    /// keeps growing until DestoryDontDestroyOnLoad clears it.
    /// </summary>
    static private List<UnityEngine.Object> _dontDestroyList = new List<UnityEngine.Object>();

    //enum値から名前を取得
    public static string GetEnumName<T>(object value)
    {
        // Returns null when value matches no member of T.
        return System.Enum.GetName(typeof(T), value);
    }


    //名前配列からハッシュ配列に変換
    public static int[] ConvertEnumToHash<T>()
    {
        // Uses the default animator layer name, so each hash is of a full state path such as "Base
        // Layer.Idle".
        return ConvertEnumToHash<T>("Base Layer");
    }
    public static int[] ConvertEnumToHash<T>(string BaseLayerName)
    {
        int i = 0;

        int[] intArr = new int[System.Enum.GetValues(typeof(T)).Length];

        // Enum.GetValues lists members sorted by underlying value, so intArr[i] holds the hash for
        // the i-th value in that order; it lines up with the enum value only when members run 0,
        // 1, 2 without gaps.
        foreach (var item in System.Enum.GetValues(typeof(T)))
        {
            intArr[i] = Animator.StringToHash(BaseLayerName + "." + item.ToString());
            i++;
        }

        return intArr;
    }

    //ワールドスケールをセットする
    public static void SetWorldScale(Transform tf, Vector3 scale)
    {
        // Dividing localScale by lossyScale per axis cancels the parents' combined scale. Example:
        // local x 2 with lossy x 4 (parent scale 2) and a target of 1 gives 2 / 4 * 1 = 0.5, which
        // the parent doubles back to 1. A zero lossy component divides by zero.
        tf.localScale = new Vector3(tf.localScale.x / tf.lossyScale.x * scale.x,
            tf.localScale.y / tf.lossyScale.y * scale.y,
            tf.localScale.z / tf.lossyScale.z * scale.z);
    }

    //Spriteからテクスチャ作成
    public static Texture2D CreateTextureFromSprite(Sprite sprite)
    {
        // A sprite spanning the whole texture returns its own texture, so writes to the result
        // change that shared texture.
        if (sprite.rect.width != sprite.texture.width || sprite.rect.height != sprite.texture.height)
        {
            Texture2D newTex = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            // GetPixels needs the source texture to be readable; the block copied is the sprite's
            // area inside its texture, and Apply uploads the new pixels so they can be rendered.
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
                                                         (int)sprite.textureRect.y,
                                                         (int)sprite.textureRect.width,
                                                         (int)sprite.textureRect.height);
            newTex.SetPixels(newColors);
            newTex.Apply();

            return newTex;
        }

        return sprite.texture;

    }


    //全ての子を検索し最初に名前が一致したTransformを返す
    public static Transform FindFromAllChild(Transform parent, string name)
    {
        //全ての子を確認
        for (int i = 0; i < parent.childCount; i++)
        {
            //子供を確保
            Transform childTransform = parent.GetChild(i);

            //子供の名前と一致したら
            if (childTransform.name == name)
            {
                return childTransform;
            }
            else
            {
                // No match at this child, so its whole subtree is searched before the next
                // sibling; a deep match under an earlier sibling wins over a direct child further
                // along.
                childTransform = FindFromAllChild(childTransform, name);

                //見つけた場合は
                if (childTransform != null)
                {
                    return childTransform;
                }
            }
        }
        return null;
    }

    //全ての子（再帰）からList形式で複数検索してリストで返す
    public static List<Transform> FindFromAllChildList(Transform parent, string name)
    {
        //全ての子を取得
        var childAll = GetChildAll(parent);

        //一致するかを減査する
        List<Transform> resultList = new List<Transform>();

        // Matches keep the pre-order of GetChildAll, so a parent always comes before its own
        // descendants in the result.
        foreach (var item in childAll)
        {
            //name名前一致したら
            if (item.name == name)
            {
                //リストに追加格納する
                resultList.Add(item);
            }
        }

        return resultList;
    }


    //対象の子供を全て返す(再帰)
    public static List<Transform> GetChildAll(Transform parent)
    {
        //子供を再帰的に検索し、リストに格納する
        List<Transform> childList = new List<Transform>();

        //子供を回しリストに格納する
        for (int i = 0; i < parent.childCount; i++)
        {
            // The parent itself is never added; a parent with no children yields an empty list.
            var child = parent.GetChild(i);
            childList.Add(child);

            //再帰に格納する
            childList.AddRange(GetChildAll(child));
        }

        return childList;
    }


    //対象の子供（タグ検索）を全て返す(再帰)
    public static List<Transform> GetChildAllTag(Transform parent, string tag)
    {
        //子供を再帰的に検索し、リストに格納する
        List<Transform> childList = new List<Transform>();

        //子供を回しリストに格納する
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i);
            // A child whose tag differs is skipped, but its descendants are still searched.
            if (child.tag == tag)
            {
                childList.Add(child);
            }


            //再帰に格納する
            childList.AddRange(GetChildAllTag(child, tag));
        }

        return childList;
    }

    //対象の子供を全て返す(再帰)
    public static List<Transform> GetChildAllLayer(Transform parent, int ilayer)
    {
        //子供を再帰的に検索し、リストに格納する
        List<Transform> childList = new List<Transform>();

        //子供を回しリストに格納する
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i);
            // Layer is compared as the raw layer index, not as a mask bit; children on other
            // layers are still descended into.
            if (child.gameObject.layer == ilayer)
            {
                childList.Add(child);
            }

            //再帰に格納する
            childList.AddRange(GetChildAllLayer(child, ilayer));
        }

        return childList;
    }

    //最初に見つかったtf
    public static Transform GetChildLayer(Transform parent, int ilayer)
    {
        //子供を回しリストに格納する
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i);
            if (child.gameObject.layer == ilayer)
            {
                return child;
            }

            //見つけた場合は
            var resultTf = GetChildLayer(child, ilayer);
            // Each child is checked before its subtree, so this returns the first match in
            // pre-order, or null when nothing below parent is on ilayer.
            if (resultTf != null)
            {
                return resultTf;
            }
        }

        return null;
    }



    //値を応ループさせる
    public static int RollValue(int min, int max, int value)
    {
        // Wraps value into min..max inclusive. C# % keeps the sign of the dividend, so negative
        // values below min take their own branch. For min 0 and max 3, value 5 gives 5 % 4 = 1,
        // value -1 gives 3 and value -2 gives 2.
        bool plus = (value >= min);

        if (plus)
        {
            // Making max exclusive gives the width of the range; for min 0 and max 3 the width is
            // 4.
            max++;

            int width = max - min;
            int x = (value - min) % width;
            return x + min;
        }
        else
        {
            // Mirror of the positive branch with a negative width: for min 0 and max 3, min
            // becomes -1 and width -4, so value -1 gives (-1 - 3) % -4 = 0, then 0 + 3 = 3.
            min--;

            int width = min - max;
            int x = (value - max) % width;
            return x + max;
        }
    }


    //シーンでも破壊してはいけないゲームオブジェクトの管理
    public static void DontDestroyOnLoad(UnityEngine.Object obj)
    {
        UnityEngine.Object.DontDestroyOnLoad(obj);
        // Recorded so DestoryDontDestroyOnLoad can destroy it later; objects destroyed elsewhere
        // stay in the list.
        _dontDestroyList.Add(obj);
    }

    public static void DestoryDontDestroyOnLoad(UnityEngine.Object obj)
    {
        foreach (var item in _dontDestroyList)
        {
            // Destroy is deferred to the end of the current frame, and each object registered
            // since the last clear is destroyed.
            UnityEngine.Object.Destroy(item);
        }

        // Emptied so a later call does not try to destroy the same objects again.
        _dontDestroyList.Clear();
    }

    //+Yを中心とした上半分の球のランダムな向きを返す
    public static UnityEngine.Vector3 GetRandomDirUpY()
    {
        // The integer Random.Range overload yields whole degrees from 0 to 359; turning forward
        // about world up gives a unit vector whose y is always 0.
        return Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), UnityEngine.Vector3.up) * UnityEngine.Vector3.forward;
    }

    //方向から向きを変えてコーン状の疑似片方向ランダム値を出す
    //conicAngle → 最大は45°
    public static Vector3 GetRandomConeDir(float conicAngle, Vector3 dir)
    {
        //遊びをもたす方向
        return Quaternion.AngleAxis(UnityEngine.Random.Range(0.0f, 360.0f), Vector3.up)
                                      * Quaternion.AngleAxis(UnityEngine.Random.Range(0.0f, conicAngle), Vector3.forward)
                                      * dir;
    }

    /// <summary>
    /// Returns a point on the horizontal circle of radius dist around center, at a whole-degree
    /// angle from the integer Random.Range; y always equals center.y.
    /// </summary>
    public static UnityEngine.Vector3 GetRoundRandomPosition(UnityEngine.Vector3 center, float dist)
    {
        //現在地からランダムに円背面を回転した場所を求める（dist→xz回転の距離）
        var pos = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), UnityEngine.Vector3.up) * (UnityEngine.Vector3.forward * dist);
        pos = pos + center;

        return pos;
    }

    /// <summary>
    /// Each axis gets an independent offset in -dist..dist, so the point lies in an axis-aligned
    /// cube of half-size dist, not in a sphere.
    /// </summary>
    public static UnityEngine.Vector3 GetRandomPosition(UnityEngine.Vector3 center, float dist)
    {
        //現在地からランダムにどの方向に飛ばすかをえらびdist引数の倍率でランダムに飛ばす
        var pos = new Vector3(center.x + UnityEngine.Random.Range(-dist, dist),
                             center.y + UnityEngine.Random.Range(-dist, dist),
                             center.z + UnityEngine.Random.Range(-dist, dist));
        return pos;
    }

    public static UnityEngine.Vector3 GetRandomPosition2D(UnityEngine.Vector3 center, float dist)
    {
        var pos = MyUtil.GetRandomPosition(center, dist);
        // The z offset drawn by GetRandomPosition is discarded and z is set to 0, not to center.z.
        pos.z = 0;

        return pos;
    }

    /// <summary>
    /// Like the float overload, but each axis has its own half-size, so size (2, 0, 2) keeps y at
    /// center.y.
    /// </summary>
    public static UnityEngine.Vector3 GetRandomPosition(UnityEngine.Vector3 center, UnityEngine.Vector3 size)
    {
        //ベクトルと距離とランダム値からランダムな場所を求める

        //現在地からランダムにどの方向に飛ばすかをえらびdist引数の倍率でランダムに飛ばす
        var pos = new Vector3(center.x + UnityEngine.Random.Range(-size.x, size.x),
                             center.y + UnityEngine.Random.Range(-size.y, size.y),
                             center.z + UnityEngine.Random.Range(-size.z, size.z));
        return pos;
    }

    //transformの位置と角度をコピーする(コビー先、）
    public static void SetPosRot(Transform dstTgt, Transform src)
    {
        // World position and rotation are copied; scale is left unchanged.
        dstTgt.position = src.position;
        dstTgt.rotation = src.rotation;
    }

    //レイヤーマスクのビットシフト判定(自分のレイヤーは判定対象に入っているか)
    public static bool IsInLayerMask(GameObject obj, LayerMask mask)
    {
        // Each layer index is one bit of the mask: layer 8 tests 1 << 8 = 256.
        return (mask.value & (1 << obj.layer)) != 0;
    }

    //全ての子を列挙する
    public static void EachAllChild(Transform tf, Action<Transform> func)
    {
        // Calls func on each descendant of tf in pre-order, never on tf itself.
        for (int i = 0; i < tf.childCount; i++)
        {
            var child = tf.GetChild(i);

            // func runs before the recursion and childCount is read live, so if func changes a
            // child's children, the recursion sees the changed set.
            func(child);
            //再帰
            EachAllChild(child, func);
        }
    }

    //カラーの反転色
    public static Color XorColor(Color color)
    {
        // The three-argument Color constructor sets alpha to 1, so the input alpha is not kept.
        return new Color(1.0f - color.r, 1.0f - color.g, 1.0f - color.b);
    }

    //高さをグリッドにあわせる
    public static float Snap(float value, float gridSize)
    {
        // Mathf.Round sends .5 to the even integer: value 7.3 with grid 2 gives 3.65, which rounds
        // to 4, so the result is 8; value 5 gives 2.5, which rounds to 2, so the result is 4.
        return gridSize * Mathf.Round(value / gridSize);
    }

    //透明色
    public static Color _transColor = new Color(1, 1, 1, 0);//透明色(GetPixelsでとれた値に色略をなかったため独自で定義した)

    //オイラーのY角度をゲームステージ用のdata配置譲許に変更
    public static int eulerAnglesYToDataRot(float rotY)
    {
        // Maps a yaw to a quarter-turn index: 90 gives 1, 270 gives 3, and 350 gives 3.89, which
        // rounds to 4.
        float rotInt = rotY / 90;
        int result = Mathf.RoundToInt(rotInt);
        // 4 is a full turn and is folded back to 0, so yaws from 0 to 360 give 0 to 3. RoundToInt
        // sends .5 to even, so 315 (3.5) gives 0 and 45 (0.5) also gives 0. Negative yaws are not
        // folded.
        if (result == 4)
        {
            return 0;
        }

        return result;
    }

    //現在の時間の文字列
    public static string GetNowTimeString()
    {
        // In a custom .NET format string, "/" becomes the current culture's date separator, so the
        // text can differ between machines.
        return System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
    }

    //指定した時間に変換
    public static string GetTimeString(float time)
    {
        System.DateTime dateTime;

        // A default DateTime is 0001-01-01 00:00:00, so after AddSeconds each date part is one
        // above the elapsed count and is decremented below. Example: 90061 seconds gives
        // 0001-01-02 01:01:01, printed as year 0000, month 00, day 01 and time 01:01:01. A
        // negative time throws, because the date would fall before the minimum.
        dateTime = new System.DateTime();
        dateTime = dateTime.AddSeconds(time);

        string result = (dateTime.Year - 1).ToString("0000") + "/"
            + (dateTime.Month - 1).ToString("00") + "/"
            + (dateTime.Day - 1).ToString("00") + " "
            + dateTime.ToString(" HH:mm:ss");

        return result;
    }

    //現在のシーンで動いてるゲームオブジェクトを完全取得する
    public static List<GameObject> GetAllObjectsInScene(bool bOnlyRoot)
    {
        // Resources.FindObjectsOfTypeAll also returns inactive objects, which active-only lookups
        // skip.
        GameObject[] allObjects = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
        List<GameObject> resultObjects = new List<GameObject>();
        foreach (GameObject go in allObjects)
        {
            // With bOnlyRoot set, objects that have a parent are skipped.
            if (bOnlyRoot && go.transform.parent != null)
                continue;

            // Compared with ==, so only objects whose hideFlags equal exactly NotEditable or
            // exactly HideAndDontSave are dropped; other flag combinations pass.
            if (go.hideFlags == HideFlags.NotEditable || go.hideFlags == HideFlags.HideAndDontSave)
                continue;

            resultObjects.Add(go);
        }
        return resultObjects;
    }

    public static GameObject GetGameObjectInSceneUseName(string name)
    {
        // Scans the full list from GetAllObjectsInScene, inactive objects included, and returns
        // the first exact name match in that list's order, or null.
        var golist = GetAllObjectsInScene(false);
        foreach (var item in golist)
        {
            if (item.name == name)
            {
                return item;
            }
        }
        return null;
    }

    public static List<GameObject> GetGameObjectListInSceneUseName(string name)
    {
        List<GameObject> resGOlist = new List<GameObject>();

        // Same scan as GetGameObjectInSceneUseName, but it collects every match; the list is empty
        // when nothing matches.
        var golist = GetAllObjectsInScene(false);
        foreach (var item in golist)
        {
            if (item.name == name)
            {
                resGOlist.Add(item);
            }
        }
        return resGOlist;
    }

    public static GameObject GetGameObjectInSceneUseTag(string tag)
    {
        var golist = GetAllObjectsInScene(false);
        foreach (var item in golist)
        {
            // Exact tag comparison; returns the first match in scan order, or null.
            if (item.tag == tag)
            {
                return item;
            }
        }
        return null;
    }

    public static List<GameObject> GetGameObjectListInSceneUseTag(string tag)
    {
        List<GameObject> resGOlist = new List<GameObject>();

        var golist = GetAllObjectsInScene(false);
        foreach (var item in golist)
        {
            // Every object whose tag equals tag, in scan order.
            if (item.tag == tag)
            {
                resGOlist.Add(item);
            }
        }
        return resGOlist;
    }

    public static void CopyDirectory(string sourceDirName, string destDirName)
    {
        if (!Directory.Exists(destDirName))
        {
            Directory.CreateDirectory(destDirName);
            // Attributes are copied from the source only when this call creates the folder; an
            // existing destination keeps its own attributes.
            File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
        }

        // The separator is appended so file and folder names can be joined below by plain
        // concatenation.
        if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
            destDirName = destDirName + Path.DirectorySeparatorChar;

        string[] files = Directory.GetFiles(sourceDirName);
        foreach (string file in files)
        {
            // The true argument overwrites files that already exist at the destination.
            File.Copy(file, destDirName + Path.GetFileName(file), true);
        }

        string[] dirs = Directory.GetDirectories(sourceDirName);
        foreach (string dir in dirs)
        {
            // Each subfolder recurses, creating its counterpart under destDirName.
            CopyDirectory(dir, destDirName + Path.GetFileName(dir));
        }
    }


    public static void DebugLog_joystickInput()
    {
        // GetKeyDown is true only in the frame a button goes down, so this logs only when called
        // every frame; button names 0 to 19 are checked.
        for (int i = 0; i < 20; i++)
        {
            if (Input.GetKeyDown("joystick button " + i))
            {
                Debug.Log("Button " + i + " was pressed!");
            }
        }
    }

    public static void DebugLog_KeyInput()
    {
        // Enum.GetValues returns every defined KeyCode, so each call polls all keys and logs each
        // one pressed down this frame.
        foreach (KeyCode tKey in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(tKey))
            {
                Debug.Log("Button " + tKey.ToString() + " was pressed!");
            }
        }
    }

    /// <summary>
    /// Tests an axis-aligned cube of half-size dist around vCenter; points exactly on a face count
    /// as inside.
    /// </summary>
    public static bool IsPtInCube(Vector3 vtgt, Vector3 vCenter, float dist)
    {
        if (vtgt.x > vCenter.x + dist)
        {
            return false;
        }
        else if (vtgt.y > vCenter.y + dist)
        {
            return false;
        }
        else if (vtgt.z > vCenter.z + dist)
        {
            return false;
        }
        else if (vtgt.x < vCenter.x - dist)
        {
            return false;
        }
        else if (vtgt.y < vCenter.y - dist)
        {
            return false;
        }
        else if (vtgt.z < vCenter.z - dist)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same test with y ignored, so a point at any height above or below the square passes.
    /// </summary>
    public static bool IsPtInCubeXZ(Vector3 vtgt, Vector3 vCenter, float dist)
    {
        if (vtgt.x > vCenter.x + dist)
        {
            return false;
        }
        else if (vtgt.z > vCenter.z + dist)
        {
            return false;
        }
        else if (vtgt.x < vCenter.x - dist)
        {
            return false;
        }
        else if (vtgt.z < vCenter.z - dist)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true when some entry shares its first checkLength characters with name. Example:
    /// entry "enemy_01" and name "enemy_02" with checkLength 6 compare "enemy_" and return true.
    /// </summary>
    public static bool IsContainEx(List<string> lst, string name, int checkLength)
    {
        // A name shorter than checkLength cannot be compared that far, so it returns false.
        if (name.Length < checkLength)
        {
            return false;
        }

        foreach (var item in lst)
        {
            bool match = true;
            for (int i = 0; i < checkLength; i++)
            {
                // An entry shorter than checkLength fails here rather than indexing past its end.
                // With checkLength 0 the loop never runs, so any non-empty list returns true.
                if (i >= item.Length || item[i] != name[i])
                {
                    match = false;
                    break;
                }
            }

            if (match)
            {
                return true;
            }
        }

        return false;
    }

    public static void DeleteDirectory(string target_dir)
    {
        // Both lists are read before anything is deleted.
        string[] files = Directory.GetFiles(target_dir);
        string[] dirs = Directory.GetDirectories(target_dir);
        foreach (string file in files)
        {
            // Clearing the attributes first lets read-only files be deleted.
            File.SetAttributes(file, FileAttributes.Normal);
            File.Delete(file);
        }
        foreach (string dir in dirs)
        {
            DeleteDirectory(dir);
        }
        // false makes the delete non-recursive, which needs the folder to be empty; the loops
        // above empty it.
        Directory.Delete(target_dir, false);

    }

    //UI用上に写っているか（RectTransform）
    //使い方 MyUtil.AreCoordsWithinUiObject(Input.mousePosition, myButtonObject)

    public static bool AreCoordsWithinUiObject(Vector2 coords, GameObject gameObj)
    {
        // InverseTransformPoint maps the point into the object's local space, where rect is
        // expressed relative to the pivot.
        Vector2 localCoords = gameObj.transform.InverseTransformPoint(coords);
        // The cast throws InvalidCastException when the object has a plain Transform rather than a
        // RectTransform.
        return ((RectTransform)gameObj.transform).rect.Contains(localCoords);
    }

    public static void SetLayerAllNode(GameObject obj, int layer)
    {
        // Sets obj first, then recurses through every descendant.
        obj.layer = layer;
        foreach (Transform child in obj.transform)
        {
            SetLayerAllNode(child.gameObject, layer);
        }
    }

    public static bool IsPtInRange(CharacterController cc, float playerRange, Vector3 enemyPos)
    {
        // The controller's height becomes the vertical extent above its transform position.
        return IsPtInRange(cc.transform.position, cc.height, playerRange, enemyPos);
    }


    ////適応範囲チェック
    public static bool IsPtInRange(Vector3 playerPos, float playerHight,
                                        float playerRange, Vector3 point)
    {
        //X
        if (point.x > (playerPos.x + playerRange))
        {
            return false;
        }
        if (point.x < (playerPos.x - playerRange))
        {
            return false;
        }
        //Z
        if (point.z > (playerPos.z + playerRange))
        {
            return false;
        }
        if (point.z < (playerPos.z - playerRange))
        {
            return false;
        }

        //Y上
        if (point.y > (playerPos.y + playerHight + playerRange))
        {
            return false;
        }
        //Y下
        if (point.y < (playerPos.y - playerRange))
        {
            return false;
        }

        // Reaching here means point is inside an upright box with inclusive bounds: playerRange
        // out on x and z, and from playerRange below playerPos.y to playerHight + playerRange
        // above it. For example, y 0 with height 2 and range 1 accepts y from -1 to 3.
        return true;
    }
    //中点、範囲、チェック場所
    public static bool IsPtInRange(Vector3 center, float range, Vector3 point)
    {
        //X
        if (point.x > (center.x + range))
        {
            return false;
        }
        if (point.x < (center.x - range))
        {
            return false;
        }
        //Z
        if (point.z > (center.z + range))
        {
            return false;
        }
        if (point.z < (center.z - range))
        {
            return false;
        }

        //Y上
        if (point.y > (center.y + range))
        {
            return false;
        }
        //Y下
        if (point.y < (center.y - range))
        {
            return false;
        }

        // Tests a cube of half-size range around center, bounds inclusive; the result matches
        // IsPtInCube.
        return true;
    }

    //Y軸だけ向く版
    public static void LookAtY(Transform src, Transform lookTarget)
    {
        Vector3 dir = lookTarget.position - src.position;
        // Flattening dir keeps src upright, so it turns only about y.
        dir.y = 0;
        src.LookAt(src.position + dir, Vector3.up);
    }
    //Y軸だけ向く版
    public static void LookAtY(Transform src, Vector3 lookTarget)
    {
        Vector3 dir = lookTarget - src.position;
        dir.y = 0;
        src.LookAt(src.position + dir, Vector3.up);
    }
    //ターゲットの方向に向きを変える 数フレームかけて向きを変えられるバージョン
    public static void LookAtYLeap(Transform src, Vector3 lookTarget, float leapT)
    {
        Vector3 dir = lookTarget - src.position;
        // Blends from the current facing toward the target by leapT before flattening: 0 keeps the
        // facing and 1 faces the target. dir is not normalized while forward has unit length, so a
        // more distant target pulls harder at the same leapT.
        dir = Vector3.Lerp(src.forward, dir, leapT);
        dir.y = 0;
        src.LookAt(src.position + dir, Vector3.up);
    }


    //ゲームオブジェクトから親のコンポーネントを検索
    public static T FindParentComponent<T>(Transform tf)
    {
        // The search starts at tf.parent, so a component on tf itself is never returned. If no
        // ancestor has T, the result is default(T), which is null for reference types.
        while (true)
        {
            //親の存在を確認
            tf = tf.parent;
            if (tf == null)
            {
                return default(T);
            }

            //Transform取得
            var comp = tf.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
    }



    //UIサイズをスクリーンサイズに
    public static Rect GetScreenCoordinates(RectTransform uiElement)
    {
        Vector3[] corners = new Vector3[4];
        // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so corners 0
        // and 2 are opposite corners.
        uiElement.GetWorldCorners(corners);
        // Width and height are the world-space difference between those two corners.
        Rect result = new Rect(
                       corners[0].x,
                       corners[0].y,
                       corners[2].x - corners[0].x,
                       corners[2].y - corners[0].y);
        return result;
    }

    /// カメラから見た、スクリーンのワールド単位での幅、高さを返す
    /// （これを使うと、画像をスクリーンサイズにあわせられる）
    public static Vector3 GetScreenToWorldPlanePer(Camera cam)
    {
        //スクリーンの2箇所(左下と右上)→スクリーンサイズ
        Vector2[] scrPos = { Vector2.zero, Vector2.one };

        //平面を作る
        var plane = new Plane(Vector3.back, Vector3.zero);

        Vector3[] worldPos = new Vector3[2];
        // Screen pixels (0,0) and (1,1) are cast through the camera onto the z = 0 plane, whose
        // normal Vector3.back points toward -z.
        for (var i = 0; i < 2; ++i)
        {
            var ray = cam.ScreenPointToRay(scrPos[i]);
            float rayLen;	//const out 引数の設定
            plane.Raycast(ray, out rayLen);
            worldPos[i] = ray.GetPoint(rayLen);
        }

        // Each component is the world distance between the two hits on that plane.
        return (worldPos[1] - worldPos[0]);
    }

    //ワールド座標
    public static Vector3 ScreenToWorldPlane(Camera cam, Vector2 screenPos)
    {
        // The plane passes through the origin facing -z, which makes it the z = 0 plane.
        var plane = new Plane(Vector3.back, Vector3.zero);

        var worldPos = new Vector3();

        var ray = cam.ScreenPointToRay(screenPos);
        float rayLen = 0;	//const out 引数の設定
        plane.Raycast(ray, out rayLen);
        worldPos = ray.GetPoint(rayLen);

        return worldPos;
    }

    //メモリに保存していある値のgameobjectコピー
    public static GameObject CloneGameObject(GameObject src)
    {
        // Instantiate without a parent creates the copy at the root. Reparenting through
        // transform.parent keeps world placement, so localPosition and localScale are set again to
        // match the source's values within the shared parent.
        GameObject clone = GameObject.Instantiate(src);
        clone.transform.parent = src.transform.parent;
        clone.transform.localPosition = src.transform.localPosition;
        clone.transform.localScale = src.transform.localScale;

        return clone;
    }

    public static void Quit()
    {
        // Application.Quit is ignored in the editor and closes a built player.
        Application.Quit();
    }

    public static Vector3 Snap(Vector3 v, float gridSize)
    {
        // Applies the same rounding as the float Snap to each axis.
        float x = gridSize * Mathf.Round(v.x / gridSize);
        float y = gridSize * Mathf.Round(v.y / gridSize);
        float z = gridSize * Mathf.Round(v.z / gridSize);
        return new Vector3(x, y, z);
    }

    //格納外枠gameobjに設置する想定
    public static void RemoveChild(Transform root)
    {
        // Destroy takes effect only at the end of the frame, so the children stay counted during
        // the loop, and callers in the same frame still see them.
        for (int i = root.childCount - 1; i >= 0; i--) //逆順なのがポイント
        {
            UnityEngine.Object.Destroy(root.GetChild(i).gameObject);
        }
    }

    public static int GetPrefabIndex(GameObject[] prefabList, GameObject obj)
    {
        for (int i = 0; i < prefabList.Length; i++)
        {
            if (prefabList[i] == null)
            {
                continue;
            }

            // Matches names by prefix, so an instance named "Tree(Clone)" matches prefab "Tree".
            // The first match in array order wins, so "Tree" listed before "TreeBig" also claims
            // "TreeBig(Clone)". Null entries are skipped above.
            if (obj.name.IndexOf(prefabList[i].name) == 0)
            {
                return i;
            }
        }

        // Logs an error and returns -1 when no prefab name prefixes obj.name.
        Debug.LogError(obj.name + " ： のプレファブがみつからない");
        return -1;
    }

    public static GameObject[] GetRoot()
    {
        Scene scene = SceneManager.GetActiveScene();
        // Returns only the active scene's root objects; roots in other loaded scenes, including
        // objects kept by DontDestroyOnLoad, are not included.
        return scene.GetRootGameObjects();
    }

    public static GameObject FindRoot(string name)
    {
        // Returns the first root whose name matches exactly, or null.
        GameObject[] objs = GetRoot();
        foreach (GameObject obj in objs)
        {
            if (obj.name == name)
            {
                return obj;
            }
        }

        return null;
    }

    public static GameObject Spawn(GameObject prefab, Transform tf)
    {
        // Placed at tf's world position and rotation, without a parent.
        return UnityEngine.Object.Instantiate(prefab, tf.position, tf.rotation);
    }
}
