using UnityEngine;

//типы панелей на старте
public enum TypeMainMenuPanel { MAIN, RESERCH, LOADING, MISSIONS, NO_STARS };
