/*
 * Blends two textures pixel by pixel into a third with Color.Lerp, using one blend factor for all
 * pixels, then calls Apply to upload the result.
 */
using UnityEngine;

public static class ImageFusion
{
	/// <summary>
	/// 两张图片使用lerp方式融合成一张图片
	/// </summary>
	/// <param name="imageFusion_01">需要融合的一张图片</param>
	/// <param name="imageFusion_02">需要融合的二张图片</param>
	/// <param name="newTexture">需要融合生成的最终图片</param>
	public static void Fusion(Texture2D imageFusion_01, Texture2D imageFusion_02, ref Texture2D newTexture, float _blend)
	{
		int width = newTexture.width;
		int height = newTexture.height;
		
		// Get color from image
		Color[] image01 = imageFusion_01.GetPixels();
		Color[] image02 = imageFusion_02.GetPixels();
		Color[] ResultImage = newTexture.GetPixels();
		
		for (int i = 0; i < width; i++)
		{
			for (int j = 0; j < height; j++)
			{
				// Indexes are row-major and sized by newTexture, so both sources must hold at
				// least as many pixels. A _blend of 0 copies the first image, 1 copies the second
				// and 0.5 averages them.
				ResultImage[j * width + i] = Color.Lerp(image01 [j * width + i], image02 [j * width + i], _blend);
			}
		}
		
		// Setup texture
		newTexture.SetPixels(ResultImage);
		newTexture.Apply();
	}
	

}
