using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo{
public interface iMenu_Ui_Panel
{


    //opens a tab
    void onClick_OpenTab();

    //closes the entire panel
    void onClick_Escape_Button();

    //the previous page in the book or nothing
    void onClick_Back_Button();

    //the next page on the book
    void onClick_Next_Button();
    
    //drag the panel around the canvas
    void onMouseDrag(BaseEventData data);

}
}
