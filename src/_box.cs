/*
 * Stateless static helpers shared across scenes: loading and reloading scenes by build index,
 * small sign and clamp math, colour and bool conversions, positions and angles toward a target, a
 * reversible digit-to-token substitution, array summing and shuffling, and string shortening. Each
 * works only on its arguments, the active scene, the mouse position or Unity's random generator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _box : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static void Load(int s)
    {
        SceneManager.LoadScene(s);
    }
    public static int GetLoad()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }
    public static float GetVarAb(float v)
    {
        if (v < 0)
        {
            v *= -1;
        }
        return v;
    }
    /// <summary>
    /// Clamps negatives to zero; positives pass unchanged.
    /// </summary>
    public static float GetVarAbZero(float v)
    {
        if (v < 0)
        {
            v = 0;
        }
        return v;
    }
    /// <summary>
    /// Zero counts as positive, so 0 gives 1.
    /// </summary>
    public static int UEqui(float v)
    {
        if (v < 0)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Equal values also give 1, e.g. (3, 3) returns 1.
    /// </summary>
    public static int UEquis(float v, float w)
    {
        if (v < w)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    public static void Reset()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    /// <summary>
    /// Scales 0–255 channels to 0–1 and rounds to two decimals: 128 gives 0.502, times 100 rounds
    /// to 50, so 0.5. Alpha keeps Color's default of 1.
    /// </summary>
    public static Color RGB(float r, float g, float b)
    {
        var wr = Mathf.Round((r / 255) * 100) * 0.01f;
        var wg = Mathf.Round((g / 255) * 100) * 0.01f;
        var wb = Mathf.Round((b / 255) * 100) * 0.01f;
        return new Color(wr, wg, wb);
    }
    public static bool GetBool(int b)
    {
        if (b == 1) return true;
        else return false;
    }
    public static int GetInt(bool b)
    {
        if (b) return 1;
        else return 0;
    }
    /// <summary>
    /// Returns a point 1/s of the way from the object toward (x, y, z) without moving it: from x 0
    /// toward 8 with s 4 gives 2. With s of 1 the result is the target itself.
    /// </summary>
    public static Vector3 MoveToSmooth(GameObject obj, float x, float y, float z, float s)
    {
        Vector3 force = new Vector3(0, 0, 0);
        force.x = obj.transform.position.x + ((x - obj.transform.position.x) / s);
        force.y = obj.transform.position.y + ((y - obj.transform.position.y) / s);
        force.z = obj.transform.position.z + ((z - obj.transform.position.z) / s);
        return force;
    }
    /// <summary>
    /// Each digit becomes its own five-character token and other characters stay; unencript turns
    /// the tokens back into digits.
    /// </summary>
    public static string encript(string str)
    {
        str = str.Replace("0", "LadE-");
        str = str.Replace("1", "Oela.");
        str = str.Replace("2", "orAv:");
        str = str.Replace("3", "traD;");
        str = str.Replace("4", "roas_");
        str = str.Replace("5", "xaor.");
        str = str.Replace("6", "dfJd=");
        str = str.Replace("7", "AwEE,");
        str = str.Replace("8", "flZX<");
        str = str.Replace("9", "yerG_");
        return str;
    }
    public static string unencript(string str)
    {
        str = str.Replace("LadE-", "0");
        str = str.Replace("Oela.", "1");
        str = str.Replace("orAv:", "2");
        str = str.Replace("traD;", "3");
        str = str.Replace("roas_", "4");
        str = str.Replace("xaor.", "5");
        str = str.Replace("dfJd=", "6");
        str = str.Replace("AwEE,", "7");
        str = str.Replace("flZX<", "8");
        str = str.Replace("yerG_", "9");
        return str;
    }
    /// <summary>
    /// Tests each axis gap on its own, so the area is a square: (0,0) and (3,3) with dist 4 pass
    /// although their true distance is about 4.24. A gap equal to dist fails.
    /// </summary>
    public static bool IsDistanceContained(float x1, float y1, float x2, float y2, float dist)
    {
        float v1 = x1 - x2;
        float v2 = y1 - y2;
        if (v1 < 0) v1 *= -1;
        if (v2 < 0) v2 *= -1;
        if (v1 < dist && v2 < dist) return true;
        else return false;
    }
    public static int GetASum(int[] array)
    {
        int sum = 0;
        for (int i = 0; i < array.Length; i++)
        {
            sum += array[i];
        }
        return sum;
    }
    /// <summary>
    /// Reorders the caller's array in place, then returns its entries with a comma after each, e.g.
    /// "2,0,1,".
    /// </summary>
    public static string Shuffle(int[] a)
    {
        for (int t = a.Length - 1; t > 0; t--)
        {
            int r = Random.Range(0, t + 1);
            int tmp = a[t];
            a[t] = a[r];
            a[r] = tmp;
        }
        string s = string.Empty;
        for (int i = 0; i < a.Length; i++)
        {
            s += a[i] + ",";
        }
        return s;
    }
    /// <summary>
    /// Cuts to l characters and adds a dot: ("Hello", 3) gives "Hel."; strings no longer than l
    /// come back unchanged.
    /// </summary>
    public static string stres(string str, int l)
    {
        if (str.Length > l)
        {
            return str.Substring(0, l) + ".";
        }
        return str;
    }
    /// <summary>
    /// Needs a Camera component on the given object; the mouse position's z is zero, so the point
    /// lies at the camera's own depth.
    /// </summary>
    public static Vector3 getMousePos(GameObject Camera)
    {
        var cam = Camera.GetComponent(typeof(UnityEngine.Camera)) as UnityEngine.Camera;
        return cam.ScreenToWorldPoint(Input.mousePosition);
    }
    /// <summary>
    /// Angle in degrees of the direction from the object to (px, py); positive turnRate and speed
    /// only rescale the vector. A target at the object's position divides by zero.
    /// </summary>
    public static float GetRotation(GameObject obj, float px, float py, float turnRate, float speed)
    {
        float deltax = px - obj.transform.position.x;
        float deltay = py - obj.transform.position.y;
        float normaliz = Mathf.Sqrt(deltax * deltax + deltay * deltay);
        float normalizx = turnRate * deltax / normaliz;
        float normalizy = turnRate * deltay / normaliz;

        float x = 0;
        float y = 0;
        x += normalizx;
        y += normalizy;

        float normalizxy = Mathf.Sqrt(x * x + y * y);
        x = speed * 0.7f * x / normalizxy;
        y = speed * 0.7f * y / normalizxy;

        return (Mathf.Atan2(y, x) * Mathf.Rad2Deg);
    }

}
