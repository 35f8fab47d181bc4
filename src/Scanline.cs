using UnityEngine;

/// <summary>
/// 扫描线
/// </summary>
public class Scanline : MonoBehaviour {
    // 扫描线自身的变换组件
    private RectTransform rectTransform;

    // 当前动画过去的时间，用来计算当前位置
    private float currentTime;

    /// <summary>
    /// 脚本加载的时候调用,可以用于激活使用
    /// </summary>
    private void Awake() {
        rectTransform = this.GetComponent<RectTransform>();
    }

    /// <summary>
    /// 启动
    /// 当脚本实例被启用时由 Unity 调用。在 Awake 之后和第一次进行 Update 之前调用
    /// </summary>
    private void OnEnable() {
        currentTime = 0f;
        rectTransform.anchorMin = new Vector2(0, 1);
        rectTransform.anchorMax = new Vector2(1, 1);
    }

    /// <summary>
    /// 数值更新
    /// 每帧都会调用一次
    /// </summary>
    private void Update() {
        currentTime += Time.deltaTime;
        // Lerp clamps its factor, so once time passes the duration the line stays at the bottom.
        // With a duration of 2, after 0.5s it sits at 0.75.
        float t = Mathf.Lerp(1, 0, currentTime / Config.scanDuration);
        rectTransform.anchorMin = new Vector2(0, t);
        rectTransform.anchorMax = new Vector2(1, t);
        // Checked after positioning, so the last frame shows the line at the bottom before it
        // hides.
        if (currentTime > Config.scanDuration) {
            gameObject.SetActive(false);
        }
    }
}
