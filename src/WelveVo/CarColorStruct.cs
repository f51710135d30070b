/*
 * Paint settings for one colour row: main RGB, specular colour and intensity, glossiness,
 * reflection and fresnel values, plus cubemap and main-texture names. useGarageCubemap defaults to
 * 1.
 */
using UnityEngine;

namespace WelveVo
{
    public class CarColorStruct
    {
        public float changeColorR = 0;
        public float changeColorG = 0;
        public float changeColorB = 0;

        public float specularColorR = 0;
        public float specularColorG = 0;
        public float specularColorB = 0;
        public float specular_Intensity = 0;
        public float glossiness = 0;         

        public float reflection_Intensity = 0;
        public float fresnel = 0;
        public float fresnel_Intensity = 0;

        public string cubemapName = string.Empty;
        public string mainTexName = string.Empty;
        public int useGarageCubemap = 1;
    }
}
