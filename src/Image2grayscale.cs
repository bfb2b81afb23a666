using UnityEngine;
using System.IO;

public class Image2Grayscale : MonoBehaviour {

    public Texture2D graph;
    string fileName = "bg_bar";

    // Use this for initialization
    void Start () {
        LoadImage();

	
		ConvertToGrayscale ();
	}

	void LoadImage () {
    }

	void ConvertToGrayscale(){

        Color32[] pixels;
		pixels = graph.GetPixels32 ();
		for (int i = 0; i < graph.width; i++) {
			for (int j = 0; j < graph.height; j++) {
				
			// Pixels are row-major from the bottom row, so the index is x plus y times width.
			Color32 color = pixels[i+j*graph.width];

				int divisor=256;
				// Channels are packed as r, g, b, so the lowest byte is blue, then green, then red.
				// The 65536 offset lands above the three low bytes and does not change them.
				int packed = 65536 + color.r;
				packed *= divisor;
				packed += color.g;
				packed *= divisor;
				packed += color.b;
				int blue = packed % divisor;
				packed = Mathf.FloorToInt(packed / divisor);
				int green = packed % divisor;
				packed = Mathf.FloorToInt(packed / divisor);
				int red = packed % divisor;
				float average = (0.2126f * (red / 255f) + 0.7152f * (green / 255f) + 0.0722f * (blue / 255f));
				Color newColour = new Color (average, average, average, 1.0f);
				graph.SetPixel (i, j, newColour);
			}
		}

		graph.Apply (false);
		// The second Apply rebuilds the mipmaps from the grey pixels.
		graph.Apply (true);

		byte [] info = graph.EncodeToPNG();
		// The grey copy is written into the data folder as fileName.png.
		File.WriteAllBytes(Path.Combine(Application.dataPath, fileName + ".png"),info);
	}

}
