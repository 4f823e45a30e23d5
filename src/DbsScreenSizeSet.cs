/*
 * Fits a fixed 1024×576 layout to the current screen, recomputed at Start and on every OnGUI call
 * so screen size changes are followed. An orthographic camera gets its transform scaled evenly by
 * the smaller of the width and height ratios. That scale and the centred left and bottom gaps are
 * written to DbsCommonData for other code to read. A perspective camera instead gets a letterboxed
 * or pillarboxed viewport through camera.rect.
 */
using UnityEngine;

/*************************************************
* カメラの調整
*************************************************/
public class DbsScreenSizeSet : MonoBehaviour
{
    private int screenHeight,  screenWidth;

    /// <summary>
    /// 解像度
    /// </summary>
    private int	resolutionWidth = 1024;
    private int resolutionHeight = 576;

    private float screenAspect,  resolutionAspect;
    private float marginY,marginX;
	
	void Start()
	{
		updateCameraRect() ;
	}
	
	void OnGUI()
	{
		updateCameraRect() ;
	}
	
	public void updateCameraRect()
	{
		if( (resolutionWidth <= 0) || (resolutionHeight <= 0)) {
			return ;
		}
		
		screenHeight = Screen.height;
        screenWidth = Screen.width;

        if (camera.orthographic) {
            marginX = (float)screenWidth/resolutionWidth;
            marginY = (float)screenHeight/resolutionHeight;

            // Keeps the smaller ratio so the whole layout fits: 1280×800 gives 1.25 and 1.39, so
            // 1.25 is used, and marginY is not read again.
            if (marginX >  marginY) {
                marginX = marginY;
            }

            transform.localScale = new Vector3(marginX ,marginX,marginX);

			DbsCommonData Dc = DbsCommonData.GetInstance() ;
            float ScreenX_Start = (screenWidth - resolutionWidth * marginX) / 2 ;
            // Centres the scaled layout; for 1280×800 the X gap is (1280−1024·1.25)/2 = 0 and the
            // Y gap is (800−576·1.25)/2 = 40. Negative gaps are clamped to 0 below.
            float ScreenY_Start = (screenHeight - resolutionHeight * marginX) / 2 ;

            if (ScreenX_Start < 0)
            {
            	ScreenX_Start = 0 ;
            }
            if (ScreenY_Start < 0)
            {
            	ScreenY_Start = 0 ;
            }
            Dc.ScreenX_Start = ScreenX_Start ;
            Dc.ScreenY_Start = ScreenY_Start ;
			
			Dc.Screen_Scale = marginX ;
        }
        else
        {
            screenAspect = (float)screenWidth / screenHeight;
            resolutionAspect = (float)resolutionWidth / resolutionHeight;

            marginX = 0;
            marginY = 0;

            // Viewport fractions: 1024×768 is narrower than 1024:576, so marginY = (1 − 0.75)/2 =
            // 0.125, giving y 0.125 and height 0.75. Equal aspects leave camera.rect unchanged.
            if (screenAspect < resolutionAspect)
            {
                //上下に比率保持範囲外部分が出来る場合

                marginY = (1.0f - (float)screenWidth * resolutionHeight / (screenHeight * resolutionWidth)) / 2;
                camera.rect = new Rect(0, marginY, 1, 1 - marginY * 2);
            }
            else if (screenAspect > resolutionAspect)
            {
                //左右に比率保持範囲外部分が出来る場合

                marginX= (1.0f - (float)screenHeight *resolutionWidth/ (screenWidth * resolutionHeight)) / 2;
                camera.rect = new Rect(marginX, 0, 1 - marginX * 2, 1);
            }
        }
	}
	
	
}
