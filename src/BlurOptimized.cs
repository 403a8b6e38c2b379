/*
 * Enumerates the blur algorithm variants and the blur looks available.
 */
using UnityEngine;
using UnityEngine.Rendering;

public enum BlurType
{
	StandardGauss = 0,
	SgxGauss = 1,
}

public enum BlurMode
{
	NoBlur,
	Normal,
	Dark,
	Desaturate
}
