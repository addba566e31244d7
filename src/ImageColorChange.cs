using UnityEngine;
using UnityEngine.UI;
public class ImageColorChange : MonoBehaviour
{
    [SerializeField]
    private Image image; // 이미지 컴포넌트를 참조할 필드
    void Start()
    {
        // Replaces any Inspector-assigned Image; needs an Image on this GameObject.
        image = GetComponent<Image>(); // Image 컴포넌트 가져오기
    }
    public void ChangeColor(string colorName)
    {
        // Exact, case-sensitive match; other names keep the current tint.
        if (colorName == "LG-Sara")
        {
            image.color = new Color32(231, 99, 136, 245);  // 이미지의 색상을 빨간색으로 변경
        }
        else if (colorName == "LG-Lucy")
        {
            image.color = new Color32(99, 131, 231, 245);  // 이미지의 색상을 파란색으로 변경
        }
    }
}
