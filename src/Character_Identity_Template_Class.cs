using IxvaVo;

//template for personal and persitant information of the character
[System.Serializable]
public struct Character_Identity_Template_Class
{    
    //the name of the character
    public string NAME;

    //if a character accuires a new title ie his first 20 kills on the battle field
    public string TITLE;

    //if a character accuires a new rank
    public float RANK;

    //the game class of the character hero
    public GameClassName CLASS;

    //the race of the hero
    public string RACE;

    // the age of the hero
    public string AGE;

    //the gender of the hero
    public string GENDER;

    //the language of the hero
    public string LANGUAGE;

    //the alignment of the hero
    public string ALIGNMENT;

}
