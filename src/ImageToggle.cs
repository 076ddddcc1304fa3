/*
 * Keeps exactly one of two images active. Toggle flips the stored state and Set forces it; since
 * the state starts false, the first Toggle shows OnImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageToggle : MonoBehaviour {
	bool m_State;
	public Image OnImage;
	public Image OffImage;

	public void Toggle() {
		Set(!m_State);
	}

	public void Set(bool i_State) {
		m_State = i_State;

		OffImage.gameObject.SetActive(!m_State);
		OnImage.gameObject.SetActive(m_State);
	}
}
