/*
 * Lists five texture kinds, each member spelled with a leading underscore.
 */
using System;
using UnityEngine;

[Serializable]
public enum TextureType
{
    _MainTex,
    _BumpMap,
    _LightMap,
    _Cube,
    _ParticleTexture
}
