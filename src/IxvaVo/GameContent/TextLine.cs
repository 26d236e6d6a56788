/*
 * Serializable text line with a typing-effect flag and delay, colour and font.
 */
using System;
using UnityEngine;

namespace IxvaVo.GameContent{
	[Serializable]
	public struct TextLine{
	public bool isTypedOut;
	public int typingDelayBeforeNextCharacter;
	public string text;
	public Color color;
	public Font font;
}
}
