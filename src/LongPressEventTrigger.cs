/*
 * Turns holding the pointer on a stat's upgrade button into repeated upgrade requests. While the
 * press lasts and the team is not in continuous-upgrade mode, it calls the team's long-press
 * handler once every durationThreshold seconds. Init must bind the team and stat before the first
 * press, because Update reads ballTeam.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class LongPressEventTrigger : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
    
    private bool isPointerDown = false;
    private bool longPressTriggered = false;
    private float timePressStarted;
    private BBC_BallTeam ballTeam;
    private TeamStats teamStats;

    [Tooltip( "How long must pointer be down on this object to trigger a long press" )]
    public float durationThreshold = 0.5f;

    public UnityEvent onLongPress = new UnityEvent();

    public void Init ( BBC_BallTeam _BallTeam, TeamStats teamStats ) {
       
        ballTeam = _BallTeam;
        this.teamStats = teamStats;
    }

    void Update() {
        if ( isPointerDown && !longPressTriggered && !ballTeam.tag_continuouslyUpGrade) {
            // timePressStarted resets after each call, so with the default 0.5 s a 1.6 s hold
            // sends three requests; lifting the pointer or moving off the object stops them.
            if (Time.time - timePressStarted > durationThreshold) {
                ballTeam.LongPressAddBallTeamStatsEvent( teamStats);
                timePressStarted = Time.time;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData) {
        isPointerDown = false;
        longPressTriggered = false;
    }

    public void OnPointerExit(PointerEventData eventData) {
        isPointerDown = false;
        longPressTriggered = false;
    }
}
