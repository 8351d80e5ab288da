/*
 * Swaps the main textures of this object's child skinned meshes among six texture sets. _nowIdx
 * picks the set, and Update applies it whenever the index changes. Init first collects the
 * distinct material instances, with no duplicates. ApplyTexture goes through set 00: for each
 * texture it finds the texture with the same name in the chosen set, falling back to the set-00
 * texture, and assigns it to every material whose current main texture has that name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BreakTexChanger : MonoBehaviour
{
	public List<Texture> _texBreak00;
	public List<Texture> _texBreak01;
	public List<Texture> _texBreak02;
	public List<Texture> _texBreak03;
	public List<Texture> _texBreak04;
	public List<Texture> _texBreak05;
	public int _nowIdx;
	private List<List<Texture>> _texBreakList;
	private List<Material> _materials;
	/// <summary>
	/// A start value of -1 makes the first Update apply whatever _nowIdx was serialized with.
	/// </summary>
	private int _prevIdx = -1;
	private void Awake()
	{
		Init();
		ApplyTexture(0);
	}
	private void Init()
	{
		_texBreakList = new List<List<Texture>>();
		_texBreakList.Add(_texBreak00);
		_texBreakList.Add(_texBreak01);
		_texBreakList.Add(_texBreak02);
		_texBreakList.Add(_texBreak03);
		_texBreakList.Add(_texBreak04);
		_texBreakList.Add(_texBreak05);
		_materials = new List<Material>();
		SkinnedMeshRenderer[] meshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer meshRenderer in meshRenderers)
		{
			Material[] materials = meshRenderer.materials;
			foreach (Material material in materials)
			{
				if (!_materials.Contains(material))
				{
					_materials.Add(material);
				}
			}
		}
	}
	private void OnDestroy()
	{
		// The material instances belong to this object alone, so they go with it.
		foreach (Material material in _materials)
		{
			Destroy(material);
		}
	}
	private void Update()
	{
		if (_nowIdx != _prevIdx)
		{
			// Clamping happens here, so SetTexUp at 5 gives 6, which is clamped back to 5 and
			// applied again.
			_nowIdx = Mathf.Clamp(_nowIdx, 0, 5);
			ApplyTexture(_nowIdx);
			_prevIdx = _nowIdx;
		}
	}
	public void SetTexDown()
	{
		_nowIdx--;
	}
	public void SetTexUp()
	{
		_nowIdx++;
	}
	public void SetTexIdx(int idx)
	{
		_nowIdx = idx;
		// Calling Update here applies the texture at once rather than on the next frame.
		Update();
	}
	private void ApplyTexture(int idx)
	{
		foreach (Texture tex in _texBreak00)
		{
			int found = _texBreakList[idx].FindIndex(item => item.name.Equals(tex.name));
			// Because the target is matched by name, it always has the same name as the set-00
			// texture, so the same material still matches on later swaps.
			Texture target = (found < 0) ? tex : _texBreakList[idx][found];
			foreach (Material material in _materials)
			{
				if (material.mainTexture.name.Equals(target.name))
				{
					material.mainTexture = target;
				}
			}
		}
	}
}
