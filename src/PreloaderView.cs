using UnityEngine;

public class PreloaderView : GenericMenuInterfaceView
{

    // If this method is called means that player wants to load a new screen
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if(button.name == AllButtons.MoreGamesButton.ToString())
        {
            // Opens the site in the hosting page's parent frame; ExternalEval only has an effect
            // in a browser build. GameManager.url falls back to empty, so the source parameter is
            // empty rather than the literal "null".
            Application.ExternalEval("parent.location.href='http://www.cynenor.example/?utm_source="+ WWW.EscapeURL(GameManager.url ?? string.Empty) +"&utm_medium=preloader&utm_campaign=trucksform'");
        }
    }

    public override void EnableGenericInterfaceView()
    {
        base.EnableGenericInterfaceView();
    }
}
