// Stand-in for the tween library: ScaleTo and MoveTo move an object's localScale or position to a
// target over the given seconds, frame by frame, through the component's Update.
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool scales;
    Vector3 from, to;
    float duration, elapsed;

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Begin(target, true, target.transform.localScale, scale, time);

    public static void MoveTo(GameObject target, Vector3 position, float time) => Begin(target, false, target.transform.position, position, time);

    static void Begin(GameObject target, bool scales, Vector3 from, Vector3 to, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scales = scales;
        tween.from = from;
        tween.to = to;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 value = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
        if (scales) transform.localScale = value;
        else transform.position = value;
        if (elapsed >= duration) DestroyImmediate(this);
    }
}
