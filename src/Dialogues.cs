/*
 * Holds the game's dialogue texts in code and hands them out by name through reflection.
 * GetDialogue and GetFightDialogue build a method name from their arguments, strip spaces and
 * hyphens, look up a private static method of this class and invoke it. The result is a ready
 * queue: DialogueLine entries for story scenes, or plain strings for end-of-fight lines.
 * getIntroPageText instead maps an intro page number straight to a translated string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Dialogues
{
    /// <summary>
    /// text is the French source and also the key Translate looks up. name picks the text box
    /// sprite and face image in DialogueDisplayer, and isItalic picks the font style.
    /// </summary>
    public struct DialogueLine
    {
        public string text;
        public string name;
        public bool isItalic;
        public DialogueLine(string _text,string _name, bool _isItalic)
        {
            text = _text;
            name = _name;
            isItalic = _isItalic;
        }
    }

    public static void GetDialogue(string dialogueName, ref Queue<DialogueLine> dialogueQueue)
    {
        string funcToCallName = "get" + dialogueName + "Dialogue";
        // Example: "First Cave" gives "getFirst CaveDialogue", then "getFirstCaveDialogue".
        // "First-Cave" reaches the same method once the hyphen is removed.
        funcToCallName = funcToCallName.Replace(" ","");
        funcToCallName = funcToCallName.Replace("-","");
        // Only private static methods match, and the name match is case-sensitive, so the built
        // name must equal a builder's name exactly.
        MethodInfo method =  typeof(Dialogues).GetMethod(funcToCallName,BindingFlags.NonPublic | BindingFlags.Static);
        // Called with no target and no arguments, since the builders are static and take no
        // parameters. The returned queue replaces the caller's reference rather than being merged
        // into it.
        dialogueQueue = (Queue<DialogueLine>) method.Invoke(null,null);
    }

    public static Queue<string> GetFightDialogue(string characterName, string dialogueName)
    {
        // Example: "glass blower" and "End Fight" give "glassblowerEndFight" once spaces are
        // removed. Unlike GetDialogue, no "get" prefix or "Dialogue" suffix is added here.
        string funcToCallName = characterName + dialogueName;
        funcToCallName = funcToCallName.Replace(" ","");
        funcToCallName = funcToCallName.Replace("-","");
        MethodInfo method =  typeof(Dialogues).GetMethod(funcToCallName,BindingFlags.NonPublic | BindingFlags.Static);
        return (Queue<string>) method.Invoke(null,null);
    }


    /// <summary>
    /// Each end-of-fight builder returns a queue holding one untranslated line and is found by name
    /// from GetFightDialogue.
    /// </summary>
    private static  Queue<string> jewelerEndFight()
    {

        Queue<string> queue = new Queue<string>();
        queue.Enqueue("I will throw sharp stones in your eyes!!");
        return queue;
    }
    private static  Queue<string> glassblowerEndFight()
    {

        Queue<string> queue = new Queue<string>();
        queue.Enqueue("You broke all the glasses...");
        return queue;
    }
    private static  Queue<string> vegetablesellerEndFight()
    {

        Queue<string> queue = new Queue<string>();
        queue.Enqueue("My vegetables...");
        return queue;
    }
    private static  Queue<string> clairvoyantEndFight()
    {

        Queue<string> queue = new Queue<string>();
        queue.Enqueue("I did not see this comming");
        return queue;
    }
    private static  Queue<string> butcherEndFight()
    {

        Queue<string> queue = new Queue<string>();
        queue.Enqueue("RAAAAAAAAHHH!!!");
        return queue;
    }

    public static string getIntroPageText(int pageNumber)
    {
        Debug.Log("getIntroPageText called");
         // Page numbers start at 1, since Introduction passes its index plus one. Pages 1 to 5
         // return translated text, and any other number returns an empty string.
         switch (pageNumber)
        {
            case 1:
                Debug.Log("1");
                return  Translate.translate("Mushi ! Mushi !");
            case 2:
                Debug.Log("2");
                return Translate.translate("Je revins à moi.");
            case 3:
                Debug.Log("3");
                return Translate.translate("L’eau dissonante de la cascade sonnait comme un acouphène en mes oreilles.\n\nJe plissais les yeux, aveuglée par la lanterne que Kabuto me mettait en plein visage.");
            case 4:
                Debug.Log("4");
                return Translate.translate("Je la repoussai d’un revers du bras plutôt agressif.");
            case 5:
                Debug.Log("5");
                return Translate.translate("Le verre se brisa contre le sol et la flamme s’éteignit.\n\nJe regardai les alentours.");
            default:
                Debug.Log("default");
                return "";
        }
    }

    /// <summary>
    /// Reached when GetDialogue gets "First Cave" or "FirstCave". The array constructor enqueues
    /// lines in order, so DialogueDisplayer shows them top to bottom. These French strings must
    /// stay identical to Translate's keys, including typographic apostrophes and non-breaking
    /// spaces, or English players see French.
    /// </summary>
    private static Queue<DialogueLine> getFirstCaveDialogue()
    {
        Queue<DialogueLine> queue = new Queue<DialogueLine>(new DialogueLine[]{
            new DialogueLine("Je suis bien chez moi, au sein de ma grotte souterraine, qui abritait le long de son cours d’eau de nombreux insectes","Mushi",true),
            new DialogueLine("notamment des Hoplia coerulea, mes préférés.","Mushi",true),
            new DialogueLine("Je me sens en sécurité ici mais Kabuto commençait à manifester sa lassitude pour cet endroit récemment.","Mushi",true),
            new DialogueLine("Il sortait de plus en plus sans me prévenir.","Mushi",true),
            new DialogueLine("Je suis désolé Mushi... Je ne voulais pas t’inquiéter.","Kabuto",false),
            new DialogueLine("Ha oui, il parle de sa dernière fugue.","Mushi",true),
            new DialogueLine("J’étais si dévastée qu’il puisse lui arriver malheur à l’extérieur sans que je ne puisse intervenir que j’ai fais une crise d’angoisse avant de m’évanouir.","Mushi",true),
            new DialogueLine("Elles sont fréquentes depuis quelques temps.","Mushi",true),
            new DialogueLine("Moi aussi je suis désolée Kabuto","Mushi",false),
            new DialogueLine("je te fais confiance mais je me méfie des grandes personnes qui pourraient mettre la main sur toi. Je ne voulais pas entraver ta liberté.","Mushi",false),
            new DialogueLine("Notre repère, où l’on dissimulait un tas d’objets dénichés à l’extérieur, était notre plus grand secret.","Mushi",true),
            new DialogueLine("Quand on s’exposait à la lumière du jour, il y avait toujours un risque d’être suivi par ceux à qui on a dérobé des objets.","Mushi",true),
            new DialogueLine("Pourquoi fait-on ça\u00A0?","Mushi",true),
            new DialogueLine("J’aimerais répondre à cette question par «\u00A0on en a besoin pour vivre correctement\u00A0»","Mushi",true),
            new DialogueLine("mais en vérité c’est surtout pour assouvir un plaisir égoïste et répondre aux pulsions cleptomanes de Kabuto.","Mushi",true),
            new DialogueLine("En effet il a cet étrange mal en lui; celui d’avoir des envies irrépressibles de voler.","Mushi",true),
            new DialogueLine("Il dit souvent qu'une certaine force le pousse à voler à tout prix.","Mushi",true),
            new DialogueLine("On la nomme déesse des voleurs, Eruna. Elle est chargée d’assurer la protection des biens que nous possédons, peu importe comment on les a obtenus.","Mushi",true),
            new DialogueLine("Je me levai, ramassa quelques Hoplia coerulea que je mis dans un bocal.","Mushi",true),
            new DialogueLine("Bon, je t’accompagne dehors. Essaie de ne pas agir imprudemment.","Mushi",false),
            new DialogueLine("Compris grande sœur\u00A0!","Kabuto",false)
            });
        return queue;
    }
}
