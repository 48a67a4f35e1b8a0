/*
 * Runs an intro picture book turned by the validate key, as a state machine. It goes from cover to
 * open page, through the page-turn animation back to open, and finally to the back cover, after
 * which the cave scene loads. Each change moves the outgoing object to z 0 and the incoming one to
 * z -1. Opening shows the page at pageIndex, and any other change hides the previous page. A page
 * turn starts a coroutine that blocks input until the animation nears its end, then calls turnPage
 * itself to land on the next open page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Introduction : MonoBehaviour
{

    public SpriteRenderer[] images;
    public Text dialogueText;
    private int pageIndex = 0;
    private bookState currentBookState = bookState.COVER;
    private bool canTurnPage = true;
    public GameObject bookTurningPage;
    public GameObject bookOpen;
    public GameObject bookBackCover;
    // pages
    private int nbPages = 5;
    /// <summary>
    /// Needs at least nbPages entries, each with a Text child for its page text.
    /// </summary>
    public GameObject[] bookPages;

    private enum bookState
    {
        COVER,
        TURNINGPAGE,
        OPEN,
        BACKCOVER
    }

    private enum textType
    {
        MUSHI,
        KABUTO,
        DESCRIPTION
    }
    // Start is called before the first frame update
    void Start()
    {
        // disable of all pages
        foreach(GameObject g in bookPages)
        {
            g.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(canTurnPage && Input.GetKeyDown(Controls.validate)){
            turnPage();
        }
    }

    void turnPage(){
        if(currentBookState == bookState.COVER)
        {
            // changeBookState runs before the increment, so the first press shows bookPages[0]
            // with intro text 1, and then pageIndex becomes 1.
            changeBookState(gameObject,bookOpen,bookState.OPEN);
            pageIndex++;
        }
        else if(currentBookState == bookState.TURNINGPAGE)
        {
            changeBookState(bookTurningPage,bookOpen,bookState.OPEN);
            pageIndex++;
        }
        else if(currentBookState == bookState.OPEN && pageIndex < nbPages){
            changeBookState(bookOpen,bookTurningPage,bookState.TURNINGPAGE);
            StartCoroutine("deactivateCanTurnPageDuringAnimation");
        }
        else if(currentBookState == bookState.OPEN)
        {
            changeBookState(bookOpen,bookBackCover,bookState.BACKCOVER);
        }
        else if (currentBookState == bookState.BACKCOVER)
        {
            // go back to cave
            SceneChanger.Cave();
        }
    }

    void changeBookState(GameObject oldObj, GameObject newObj, bookState newState)
    {
        Debug.Log("oldState = " + currentBookState.ToString());
        Debug.Log("newState = " + newState.ToString());
        // place new object to front
        oldObj.transform.position = new Vector3(0,0,0);
        newObj.transform.position = new Vector3(0,0,-1);
        // change state
        currentBookState = newState;
        if(newState ==  bookState.OPEN){
            displayPage();
        } else {
            removePage();
        }
    }

    IEnumerator deactivateCanTurnPageDuringAnimation()
    {
        canTurnPage = false;
        // replay animation by placing it on frame 0
        bookTurningPage.GetComponent<Animator>().Play("book turn page" ,-1, 0);
        yield return new WaitForSeconds(0.1f);
        SpriteRenderer turningPageSpriteRenderer = bookTurningPage.GetComponent<SpriteRenderer>();
        // Input stays blocked until the turning sprite reaches pageTurn_5, checked every 0.01 s.
        while (turningPageSpriteRenderer.sprite.name != "pageTurn_5")
        {
            yield return new WaitForSeconds(0.01f);
        }
        canTurnPage = true;
        // turn page to next page to complete animation
        turnPage();
    }

    void displayPage(){
        Debug.Log("displayPage called");
        GameObject currentPage = bookPages[pageIndex];
        currentPage.SetActive(true);
        currentPage.transform.GetComponentInChildren<Text>().text = Dialogues.getIntroPageText(pageIndex+1);
    }

    void removePage(){
        // remove previous page
        if(bookPages.Length > pageIndex-1)
        {
            bookPages[pageIndex-1].SetActive(false);
        }
    }
}
