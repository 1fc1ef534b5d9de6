/*
 * Opens the browser's tweet-composing page with a prefilled message containing the PlayerScore
 * pref, in English when the language flag is 0 and in Arabic otherwise.
 */
using UnityEngine;


public class TwitterShare : MonoBehaviour
{
    private const string Address = "http://twitter.com/intent/tweet";
    
    public void Sharetweet()
    {
        if( LanguagesManagerMainMenu.instance.LanguageNumberPro == 0 )
        {
            // EscapeURL encodes the text so spaces and Arabic characters survive in the query
            // string.
            Application.OpenURL( Address + "?text=" + 
            WWW.EscapeURL( "Your Score is " + PlayerPrefs.GetInt("PlayerScore") + " XO with S7S " ) );
        }
        else
        {
            Application.OpenURL( Address + "?text=" + 
            WWW.EscapeURL( "نتيجتي في لعبة XO مع سحس هي : " + PlayerPrefs.GetInt("PlayerScore") ) );
        }
        
        
    }
}
