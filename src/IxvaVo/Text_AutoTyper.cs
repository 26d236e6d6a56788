/*
 * Types a string into a Text one character per wait, through a single static instance.
 * TypeOutLetters ignores calls while typing is under way, stores the target, text and delay, and
 * starts Type by name so that stop_Typing can stop it by that name. After each appended character,
 * Type rewrites the <cr> and </c> shorthands in the dialogue panel's text into rich-text color
 * tags.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo {

    public class Text_AutoTyper : MonoBehaviour {
        int index;
        //textBox 
        public Text textBox;

        public string sentences;

        public float typingSpeed;

        public static Text_AutoTyper _Script;

        public bool isTyping;

        public int colorSpeed;

        void OnEnable(){
            if (_Script == null) {
                _Script = this;
            } else if (_Script != this) {
                Destroy(this);
            }
        }

        public void TypeOutLetters(Text textbox, string sentencesValue, float typingDelayBeforeNextCharacter){

            // While typing, later calls are dropped rather than queued, so their text never
            // appears.
            if(isTyping){
                return; //this function will not run if this function is typing
            }

            isTyping = true;

            //ref
            textBox = textbox;
            sentences = sentencesValue;
            typingSpeed = typingDelayBeforeNextCharacter;

            //instruction to type
            StartCoroutine("Type");
        }

        IEnumerator Type(){
            foreach(char letters in sentences.ToCharArray()){
                textBox.text += letters;

                var textOutPut = UiManager._Script._Dialogue_Ui_Panel_Struct.dialogueText;
                textOutPut.text = textOutPut.text.Replace("<cr>", "<color=red>");
                textOutPut.text = textOutPut.text.Replace("</c>", "</color>");
                
                // A '<', '/' or '>' starts a short fast run. Example with "<cr>": '<' sets
                // colorSpeed to 1 and then 2 and waits 0.01 s; 'c' raises it to 3 and waits 0.01
                // s; 'r' resets it to 0 and waits typingSpeed.
                if(letters.ToString() == "<" || letters.ToString() == "/" || letters.ToString() == ">"){
                    if(colorSpeed == 0){
                        colorSpeed++;
                    }
                }

                if(colorSpeed > 0 && colorSpeed < 3){
                    colorSpeed++;

                    yield return new WaitForSeconds(0.01f);
                }else{
                    colorSpeed = 0; //reset
                    yield return new WaitForSeconds(typingSpeed);
                }


                // Yielding null only skips one frame. The loop ends when the characters run out.
                if (textBox.text == sentences) {
                    yield return null;
                }
            }

            isTyping = false;
            yield return null;
            
        }

        public void stop_Typing(){
            StopCoroutine("Type");
            isTyping = false;
        }

        public void increase_TypingSpeed(){
            // typingSpeed is the delay between characters, so each call adds 0.7 s per character
            // and slows the typing.
            typingSpeed += 0.7f;
        }

    }
}
