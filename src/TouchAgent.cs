using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The agent keeps one FingerTracker per possible touch. Each LateUpdate it matches touches or the
/// mouse to trackers, raises touch events, and raycasts to notify registered colliders.
/// </summary>
public class TouchAgent : MonoBehaviour
{
    /// <summary>
    /// Callback called when an TouchEvent occures, same prototype as in <see cref="OnTouchEvent"/>
    /// </summary>
    /// <param name="f">A reference to the <see cref="TouchAgent.FingerTracker"/> which was effected by the occuring <see cref="TouchAgent.TouchEvent"/></param>
    /// <param name="e">The Event value indicating which <see cref="TouchAgent.TouchEvent" /> has occured</param>
    public delegate void HandleTouchEvent(ref FingerTracker f, TouchEvent e);
    /// <summary>
    /// Callback called when an Collider2D gets touched, same prototype as in <see cref="RegisterColliderHandler"/>
    /// </summary>
    /// <param name="f">A reference to the <see cref="TouchAgent.FingerTracker"/> which is associated with this Event</param>
    /// <param name="e">The Event value indicating which <see cref="TouchAgent.ColliderTouchEvent" /> has occured</param>
    public delegate void HandleCollider2DTouchEvent(ref FingerTracker f, ColliderTouchEvent e);

    /// <summary>
    /// Event invoking all TouchAgent.HandleTouchEvents when an TouchAgent.TouchEvent occures
    /// </summary>
    /// <seealso cref="TouchAgent.HandleTouchEvent"/>
    public event HandleTouchEvent OnTouchEvent;

    /// <summary>
    /// Layer(s) to respect in the raycast for searching Collider2D collisions.
    /// </summary>
    /// <remarks>
    /// This can also be set in the editor, which would make much more
    /// sense :P
    /// </remarks>
    public LayerMask Culling;
    /// <summary>
    /// Camera to use for Screen-to-World conversion (using Camera.ScreenToWorldPoint)
    /// </summary>
    public Camera TouchingCamera;
    /// <summary>
    /// Instance of an <see cref="FingerTracker"/> for each maximal possible touch (ignore all further ones)
    /// </summary>
    private FingerTracker[] Trackers;
    /// <summary>
    /// Maximal touches tracked by the <see cref="TouchAgent"/> - additional ones will be skipped!
    /// </summary>
    public int MaxTouches = 4;

    /// <summary>
    /// <see cref="Collider2Ds"/> which are registered as being able to receive touches
    /// </summary>
    private List<Collider2D> TouchableCollider2Ds = new List<Collider2D>();
    /// <summary>
    /// <see cref="ColliderHandler"/>s which will be informed, when their registered <see cref="Collider2Ds"/> are touched
    /// </summary>
    private List<HandleCollider2DTouchEvent> Collider2DHandlers = new List<HandleCollider2DTouchEvent>();
    /// <summary>
    /// Mouse position of the last frame the mouse button was held, set when it is pressed (used for touch simulation with the mouse)
    /// </summary>
    private Vector3 _LastMouseSimPos = Vector3.zero;

    /// <summary>
    /// Parameter <see cref="TouchEvent.Touched"/>: absolute position where the event occured
    /// Parameter <see cref="TouchEvent.Detouched"/>: position where the Finger/Mouse was pressed before detouching ("finger up")
    /// Parameter <see cref="TouchEvent.Moved"/>: absolute position where the event occured
    /// Parameter <see cref="TouchEvent.Stationary"/>: absolute position where the event occured
    /// </summary>
    public enum TouchEvent { 
        /// <summary>
        /// Triggered if a screen is touched (or mouse button is pressed when not on touch platform or no touch simulation was activated)
        /// </summary>
        Touched, 
        /// <summary>
        /// Triggered when release a touch ("finger up")
        /// </summary>
        Detouched, 
        /// <summary>
        /// Triggered if the touch/mouse position has changed since the last frame
        /// </summary>
        Moved, 
        /// <summary>
        /// Triggered if the touch/mouse position has remained unchanged since the last frame
        /// </summary>
        Stationary 
    };

    /// <summary>
    /// Parameter <see cref="TouchEvent.Touched"/>: absolute position where the event occured
    /// Parameter <see cref="TouchEvent.Detouched"/>: position where the Finger/Mouse was pressed before detouching ("finger up")
    /// Parameter <see cref="TouchEvent.Moved"/>: absolute position where the event occured
    /// Parameter <see cref="TouchEvent.Stationary"/>: absolute position where the event occured
    /// </summary>
    public enum ColliderTouchEvent { 
        /// <summary>
        /// Collider was touched/hitted by touch
        /// </summary>
        Entered , 
        /// <summary>
        /// Collider was not longer touched/hitted by touch
        /// </summary>
        Exited,
        /// <summary>
        /// Collider was touched/hitted by touch
        /// </summary>
        Touched , 
        /// <summary>
        /// Collider was not longer touched/hitted by touch
        /// </summary>
        Detouched,
        /// <summary>
        /// Triggered if the touch/mouse position has changed since the last frame
        /// </summary>
        Moved , 
        /// <summary>
        /// Triggered if the touch/mouse position has remained unchanged since the last frame
        /// </summary>
        Stationary 
    };

    /// <summary>
    /// State of <see cref="FingerTracker"/>: can be <see cref="TrackerState.Touched"/> which indicates an ongoing finger/mouse press,
    /// or <see cref="TrackerState.Free"/> which indicates a free FingerTracker
    /// </summary>
    public enum TrackerState
    {
        /// <summary>
        /// Tracker is free for new touch
        /// </summary>
        Free,
        /// <summary>
        /// Tracker is already working with a touch
        /// </summary>
        Touched
    }

    /// <summary>
    /// Tracker of an Touch/Finger (also used to track mouse)
    /// </summary>
    public struct FingerTracker
    {
        /// <summary>
        /// State of the <see cref="FingerTracker"/> (free or tracking ongoing touch)
        /// </summary>
        public TrackerState State;
        /// <summary>
        /// Position of the recent Touch/press in absolute screen space
        /// </summary>
        public Vector2 AbsolutePos;
        /// <summary>
        /// Position of the recent Touch/press which is Converted to camera space (using Camera.ScreenToWorldPoint),
        /// use this if you use orthographic camera and you want to set directly world space coordinates of GameObjects
        /// with the converted screen space coordinates
        /// </summary>
        public Vector2 CamSpacePos; 
        /// <summary>
        /// Delta offset of current touch/finger (or mouse) position to touch/finger position of last frame (with same Finger/Touch)
        /// </summary>
        public Vector2 DeltaPos; 
        /// <summary>
        /// Delta time between current and recent touch/mouse
        /// </summary>
        public float DeltaTime;
        /// <summary>
        /// Number of taps on the touched display
        /// </summary>
        public int TapCount;
        /// <summary>
        /// ID of the recent touch, can also be used to determen if the touch/mouse is handled by one <see cref="TouchAgent"/>,
        /// needing to know this to decide for also using <see cref="UnityEngine.Touch.deltaPosition"/> or <see cref="UnityEngine.Input.mousePosition"/> 
        /// </summary>
        public int TouchID;

        /// <summary>
        /// <see cref="Collider2Ds"/> which are touched by this Touch/mouse but for which the touch started somewhere other (e.g. wasn't touched before)
        /// </summary>
        public List<Collider2D> ActiveCollider2Ds;
        /// <summary>
        /// <see cref="Collider2Ds"/> which are touched by this Touch/mouse 
        /// </summary>
        private List<Collider2D> ProcessedCollider2Ds;
        /// <summary>
        /// <see cref="Collider2Ds"/> (within ActiveCollider2Ds) which have been killed/deleted during processing,
        /// so all handlers get informed, but they will be cleared after <see cref="ActiveCollider2Ds"/> is updated 
        /// </summary>
        private List<Collider2D> killedCollider2Ds;

        /// <summary>
        /// number of received <see cref="Collider2Ds"/> currently touched
        /// </summary>
        public int Collider2DsTouched { get { return (ActiveCollider2Ds == null ? 0 : ActiveCollider2Ds.Count); } }

        /// <summary>
        /// Factory method which "initializes" tracker instances
        /// </summary>
        /// <param name="tracker">Newly created <see cref="FingerTracker"/></param>
        public static void Create(ref FingerTracker tracker)
        {
            // Create is required because a default FingerTracker has null lists and a TouchID of
            // 0. A TouchID of 0 would match finger 0 and the mouse's ID 0 and look like an
            // existing touch.
            tracker.ActiveCollider2Ds = new List<Collider2D>();
            tracker.ProcessedCollider2Ds = new List<Collider2D>();
            tracker.State = TrackerState.Free;
            // -1 is the "not bound to any touch" marker that GetTrackerIndexForTouch and
            // LateUpdate test for.
            tracker.TouchID = -1;
        }

        /// <summary>
        /// Frame method called when tracker JustTouched the screen this frame, so tracker updates it's <see cref="Collider2Ds"/> list
        /// </summary>
        /// <param name="layermask">Layer(s) to respect in the raycast for searching Collider2D collisions</param>
        /// <param name="Collider2Ds">List of all registered <see cref="Collider2Ds"/></param>
        /// <param name="handlers">List of all handlers registered to an touchable Collider2D</param>
        public void FindNewTouchCollider2Ds(int layermask, ref List<Collider2D> Collider2Ds, ref List<HandleCollider2DTouchEvent> handlers)
        {
            //indicating which Collider2D is registered
            int index = -1;
            // A zero direction makes the cast act as a point query, so it returns the colliders
            // under CamSpacePos on the masked layers.
            var hit2Ds = Physics2D.RaycastAll(new Vector2(CamSpacePos.x,CamSpacePos.y), Vector2.zero /*bring it to ZERO distance hit on any layer*/, 2000.0f, layermask);

            // temporary List for callback handling and preventing member modification during callback executing (which crashes the app ;P)
            ActiveCollider2Ds = new List<Collider2D>(hit2Ds.Length);
            // This replaces any lists left from an earlier touch, so a new touch starts with an
            // empty set of touched colliders.
            ProcessedCollider2Ds = new List<Collider2D>(hit2Ds.Length);
            for (int i=0; i<hit2Ds.Length; i++)
            {
                // find out, whether there is a tracker for the colliders (just ignore them if not!)
                index = Collider2Ds.IndexOf(hit2Ds[i].collider);
                // Colliders hit but never registered are ignored and never enter
                // ActiveCollider2Ds.
                if (index >= 0)
                {
                    // call the appriopriate callback when needed
                    ActiveCollider2Ds.Add(hit2Ds[i].collider);
                    // Handlers get the tracker by ref, so they can read and change this tracker
                    // while it is being processed.
                    handlers[index](ref this, ColliderTouchEvent.Touched);
                }
            }
        }

        /// <summary>
        /// Frame method called when Tracker is Updated/moved/stationary so <see cref="Collider2Ds"/> list has to be replaced
        /// </summary>
        /// <param name="layermask">Layer(s) to respect in the raycast for searching Collider2D collisions</param>
        /// <param name="Collider2Ds">List of all registered <see cref="Collider2Ds"/></param>
        /// <param name="handlers">List of all handlers registered to an touchable Collider2D</param>
        public void UpdateCollider2DsList(int layermask, ref List<Collider2D> Collider2Ds, ref List<HandleCollider2DTouchEvent> handlers,ColliderTouchEvent e)
        {
            //indicating which Collider2D is registered
            int index = -1;
            var hit2Ds = Physics2D.RaycastAll(new Vector2(CamSpacePos.x, CamSpacePos.y), Vector3.zero /*bring it to ZERO distance hit on any layer*/, 2000.0f, layermask);
            // find new finger positions and check which colliders just got touched
            for (int i=0;i<hit2Ds.Length;i++)
            {
                // test if finger is registered at this collider (if not collider is ignored!)
                index = Collider2Ds.IndexOf(hit2Ds[i].collider);
                if (index >= 0)
                {
                    // A collider already in ActiveCollider2Ds was touched last frame, so it gets
                    // the Moved or Stationary event passed in. It is moved out of
                    // ActiveCollider2Ds so that what remains there afterwards is only colliders no
                    // longer hit.
                    if (ActiveCollider2Ds.Contains(hit2Ds[i].collider))
                    {
                        //call the handler for a persistend finger touch
                        handlers[index](ref this, e);
                        //remove the collider from not processed mass
                        ActiveCollider2Ds.Remove(hit2Ds[i].collider);
                        // move collider to processed mass for updated tracker
                        ProcessedCollider2Ds.Add(hit2Ds[i].collider);
                    }
                    else
                    {
                        //call the handler for a new finger touch
                        handlers[index](ref this, ColliderTouchEvent.Entered);
                        // move collider to processed mass for updated tracker
                        ProcessedCollider2Ds.Add(hit2Ds[i].collider);
                    }
                }
            }
            // unprocessed colliders of recent hits are the ones left in ActiveCollider2Ds. These were not touched anymore -> call handler for "exited" event
            foreach (Collider2D c in ActiveCollider2Ds)
            {
                // Each leftover collider is looked up again. If it was unregistered during a
                // callback, IndexOf gives -1, there is no handler to call, and an error is logged
                // instead.
                index = Collider2Ds.IndexOf(c);
                if (index >= 0)
                {
                    // An Exited event is sent only for colliders that were touched last frame and
                    // are not hit now.
                    handlers[index](ref this, ColliderTouchEvent.Exited);
                }
                else
                {
                    Debug.LogError("No Handler found for already registered Collier: " + c + "\nDid you Unregistered a Handler during Collider2D Callbakcs!?");
                }
            }
            //switch to new touched collider list and create new empty list
            ActiveCollider2Ds = ProcessedCollider2Ds;
            // A fresh list is used rather than clearing one, because ActiveCollider2Ds now refers
            // to the old ProcessedCollider2Ds object.
            ProcessedCollider2Ds = new List<Collider2D>();
        }

        /// <summary>
        /// Frame method called when Tracker is released so we free the Tracker and inform all currently touched <see cref="Collider2Ds"/>
        /// </summary>
        /// <param name="layermask">Layer(s) to respect in the raycast for searching Collider2D collisions</param>
        /// <param name="Collider2Ds">List of all registered <see cref="Collider2Ds"/></param>
        /// <param name="handlers">List of all handlers registered to an touchable Collider2D</param>
        public void KillTracker(int layermask, ref List<Collider2D> Collider2Ds, ref List<HandleCollider2DTouchEvent> handlers)
        {
            //indicating which Collider2D is registered
            int index = -1;
            // send finger up jolt first, since we free the jolt
            // but we will step through ActiveCollider2Ds, so just clear old data and instanciate new list
            if (ActiveCollider2Ds != null)
            {
                // Every collider still touched gets a Detouched before the tracker is reset, while
                // the tracker's position and ID are still valid for the handlers.
                foreach (Collider2D c in ActiveCollider2Ds)
                {
                    index = Collider2Ds.IndexOf(c);
                    if (index >= 0)
                    {
                        // there is a registered handler -> jolt to handler!
                        handlers[index](ref this, ColliderTouchEvent.Detouched);
                    }
                    else
                    {
                        Debug.LogError("No Handler found for already registered Collier: " + c + "\nDid you Unregistered a Handler during Collider2D Callbakcs!?");
                    }
                }
                // This reset happens only inside the null check, so a tracker whose
                // ActiveCollider2Ds is already null keeps its state and ID.
                State = TrackerState.Free;          // free tracker
                // Null lists are replaced with new ones when the next touch on this tracker calls
                // FindNewTouchCollider2Ds.
                ActiveCollider2Ds = null; ProcessedCollider2Ds = null;                   // clear all jolts 
                TouchID = -1;                       // set invalid touch ID
            }
        }
    }

    /// <summary>
    /// Awake is called for set up purpose (ensuring calls even the script is deactivated in editor)
    /// This method creates a <see cref="FingerTracker"/> for each of the <see cref="TouchAgent.MaxTouches"/> possible touches
    /// </summary>
    void Awake()
    {
        // Awake logs the error but continues, so a missing camera only fails later, when
        // ScreenToWorldPoint is called.
        if (TouchingCamera == null)
        {
            Debug.LogError("Touching Camera cannot be null");
        }
        // The array size is fixed from MaxTouches at Awake. Changing MaxTouches later does not
        // resize it.
        Trackers = new FingerTracker[MaxTouches];
        for (int i = 0; i < MaxTouches; i++)
        {
            // Create must be called through the array element by ref, since FingerTracker is a
            // struct and a copy would leave the slot uninitialised.
            FingerTracker.Create(ref Trackers[i]);
        }
    }

    /// <summary>
    /// Registers a HAndler to indicate changes in the touch state of the appropriate <see cref="Collider2D"/> 
    /// The appropriate <see cref="Collider2D"/> will be touch-able then
    /// </summary>
    /// <param name="c"><see cref="Collider2D"/> to register, which touch should be indicated</param>
    /// <param name="e">The Handler which will be invoket on touch state changes</param>
    public void RegisterColliderHandler(Collider2D c, HandleCollider2DTouchEvent e)
    {
        // TouchableCollider2Ds and Collider2DHandlers are parallel lists, and a collider's index
        // is its handler's index. Both must always be changed together.
        TouchableCollider2Ds.Add(c);
        // Registering the same collider twice adds a second entry, but IndexOf lookups always find
        // the first one, so only the first handler is called.
        Collider2DHandlers.Add(e);
    }

    /// <summary>
    /// Unregister the <see cref="Collider2D"/>, so the appropriate handler won't be called anymore if touched
    /// </summary>
    /// <param name="c">The <see cref="Collider2D"/> to unregister</param>
    public void UnregisterCollider(Collider2D c)
    {
        // Only the first registration of the collider is removed, at the same index in both lists.
        int pos = TouchableCollider2Ds.IndexOf(c);
        if (pos >= 0)
        {
            TouchableCollider2Ds.RemoveAt(pos);
            Collider2DHandlers.RemoveAt(pos);
        }
    }

    /// <summary>
    /// Frees all Finger Trakcers
    /// </summary>
    private void FreeAllTrackers()
    {
        for (int i = 0; i < Trackers.Length; i++)
        {
            // Only State is reset here. TouchID is kept on purpose, because LateUpdate uses it to
            // tell a just-released tracker from an unused one.
            Trackers[i].State = TrackerState.Free;
        }
    }

    /// <summary>
    /// Gets index for touch tracker, returns true and the index of already setup tracker,
    /// otherwise the next free tracker is prepared and returned together with false flag
    /// indicating no tracker for this touch existed
    /// </summary>
    /// <param name="touchID">Touch ID to search tracker for</param>
    /// <param name="tracker_index">Index of a tracker handling this touch or a tracker created for this touch</param>
    /// <remarks>
    /// When no free tracker is avialble the first tracker is overwritten and returned
    /// with a false flag "no tracker found" so the demanded tracker is free again
    /// </remarks>
    /// <returns>True if tracker found, false if new/overwritten tracker is returned</returns>
    private bool GetTrackerIndexForTouch(int touchID, out int tracker_index)
    {
        //set temporary value of tracker (-1 just not defining anything)
        tracker_index = -1;
        // find already setup/in use tracker for touch other wise first free tracker which sets tracker_index
        for (int i=0;i<Trackers.Length;i++)
        {
            // A tracker already bound to this touch ID wins, even if a free tracker appears
            // earlier in the array.
            if (Trackers[i].TouchID == touchID)
            {
                //found: return true flag and i
                tracker_index = i;
                return true;
            }
            // Each free tracker overwrites tracker_index, so the highest-numbered free slot is
            // taken. With TouchIDs [3,-1,-1,7] and a new touch 5, the result is index 2.
            if (Trackers[i].TouchID == -1)
            {
                tracker_index = i;
            }
        }
        //not found so define resulting tracker of index_temp, but set touched flag to false, since
        // we just want to "initialize" recieving tracker (first tracker or overwrite anyway)
        //Created new tracker (reached here only if no tracker for ID was found
        //last resort overwriting the first tracker if other's are in use ;P)
        if (tracker_index < 0)
        {
            // If no tracker is free, slot 0 is taken over. It is reported as a new touch (false),
            // so that finger starts over with a Touched event.
            tracker_index = 0;
        }
        // This claims the chosen tracker for the touch ID, so next frame the same finger is found
        // and reported as Moved or Stationary instead of Touched.
        Trackers[tracker_index].TouchID = touchID;
        return false;
    }

    /// <summary>
    /// Method settign the tracker up with informations of an occured current touch
    /// </summary>
    /// <param name="trackers_id"><see cref="TouchAgent.FingerTracker"/> to setup</param>
    /// <param name="touche">Touch/Mouse information of changes caused by the occured touch</param>
    private void MakeTrackerAlive(int trackers_id, ref Touch touche) {
        // Copies this frame's touch data into the tracker and marks it Touched, which stops the
        // release check in LateUpdate from treating it as released.
        Trackers[trackers_id].DeltaPos = touche.deltaPosition;
        Trackers[trackers_id].DeltaTime = touche.deltaTime;
        Trackers[trackers_id].TapCount = touche.tapCount;
        Trackers[trackers_id].AbsolutePos = touche.position;
        Trackers[trackers_id].State = TrackerState.Touched;
    }

    /// <summary>
    /// Method making tracker alive using Mouse for simulation
    /// </summary>
    /// <param name="trackers_id"><see cref="TouchAgent.FingerTracker"/> to setup</param>
    private void MakeTrackerAliveFromMouse(int trackers_id)
    {
        // The delta is relative to the mouse position of the last frame, as a touch's is.
        Trackers[trackers_id].DeltaPos = Input.mousePosition - _LastMouseSimPos;
        _LastMouseSimPos = Input.mousePosition;
        Trackers[trackers_id].DeltaTime = Time.deltaTime;
        // Mouse simulation has no tap counting, so it always reports a single tap.
        Trackers[trackers_id].TapCount = 1;
        Trackers[trackers_id].AbsolutePos = Input.mousePosition;
        Trackers[trackers_id].State = TrackerState.Touched;
    }

    /// <summary>
    /// Distributes TouchEvents via unity delegates to all handler interested in Touchevents
    /// </summary>
    /// <param name="tracker_index"><see cref="TouchAgent.FingerTracker"/> which is information source for this Touch Event</param>
    /// <param name="e">Indication what happend</param>
    private void MakeTouchCallbacks(int tracker_index, TouchEvent e)
    {
        // CamSpacePos has to be computed before the collider callbacks, because their raycasts
        // start from it.
        Trackers[tracker_index].CamSpacePos = TouchingCamera.ScreenToWorldPoint(Trackers[tracker_index].AbsolutePos);
        FingerTracker released = Trackers[tracker_index];
        MakeCollider2DTouchCallbacks(tracker_index, e);
        if (OnTouchEvent != null)
        {
            // The handler gets a ref to the array element, so changes it makes to the tracker
            // persist in Trackers. KillTracker has freed the tracker on Detouched, so that
            // handler gets it as it was before, with its touch ID and colliders.
            OnTouchEvent(ref e == TouchEvent.Detouched ? ref released : ref Trackers[tracker_index], e);
        }
    }

    private void MakeCollider2DTouchCallbacks(int tracker_index, TouchEvent e)
    {
        switch (e)
        {
            // Culling is cast to int because the Physics2D raycasts take the layer mask as an int
            // bit field.
            case TouchEvent.Touched: Trackers[tracker_index].FindNewTouchCollider2Ds((int)Culling, ref TouchableCollider2Ds, ref Collider2DHandlers); break;
            case TouchEvent.Stationary: Trackers[tracker_index].UpdateCollider2DsList((int)Culling, ref TouchableCollider2Ds, ref Collider2DHandlers, ColliderTouchEvent.Stationary); break;
            case TouchEvent.Moved: Trackers[tracker_index].UpdateCollider2DsList((int)Culling, ref TouchableCollider2Ds, ref Collider2DHandlers, ColliderTouchEvent.Moved); break;
            case TouchEvent.Detouched: Trackers[tracker_index].KillTracker((int)Culling, ref TouchableCollider2Ds, ref Collider2DHandlers); break;
        }
    }

    /// <summary>
    /// Method called for each touch which tells us that one finger/thumb has touched the screen.
    /// Using <see cref="TouchAgent.TouchEvent"/> to distinguish between different occured interessting events
    /// </summary>
    /// <param name="touch_data">Touch information (position, delta, pressure etc..) about occured finger</param>
    private void UpdateOnTouch(ref Touch touch_data)
    {
        //getting tracker and returns false if none was found, but one (maybe cleared) is returned for
        //touch/finger ID, indicating an JustTouched event
        int tracker_index=-1;
        // Unity's fingerId is used as the tracker key, so the same finger keeps its tracker across
        // frames.
        bool tracker_found = GetTrackerIndexForTouch(touch_data.fingerId,out tracker_index);
        MakeTrackerAlive(tracker_index, ref touch_data);
        //if touched is true, we have an already tracked touch so we got to handle "button up" events // touched jolt
        if (tracker_found)
        {
            // if there are already colliders for this finger, just update them
            if (Trackers[tracker_index].DeltaPos == Vector2.zero)
                MakeTouchCallbacks(tracker_index, TouchEvent.Stationary);
            else
                MakeTouchCallbacks(tracker_index, TouchEvent.Moved);
        }
        else
        {
            MakeTouchCallbacks(tracker_index, TouchEvent.Touched);
        }
    }

    #region UpdateOnTouchSimulation
    /// <summary>
    /// Method for using mouse instead of touch gui as an extension, but no "real simulation" since multi touch currently isn't supported
    /// (should be easy to implemlent however)
    /// </summary>
    private void UpdateOnTouchSimulation()
    {
        //getting tracker and returns false if none was found, but one (maybe cleared) is returned for
        //touch/finger ID, indicating an JustTouched event
        int tracker_index = -1;
        // The mouse always uses touch ID 0. Mouse and real touches are handled in exclusive
        // branches of LateUpdate, so they never compete for that ID in the same frame.
        bool tracker_found = GetTrackerIndexForTouch(0, out tracker_index);
        MakeTrackerAliveFromMouse(tracker_index);
        //if touched is true, we have an already tracked touch so we got to handle "button up" events // touched jolt
        if (tracker_found)
        {
            // if there are already colliders for this finger, just update them
            if (Trackers[tracker_index].DeltaPos == Vector2.zero)
                MakeTouchCallbacks(tracker_index, TouchEvent.Stationary);
            else
                MakeTouchCallbacks(tracker_index, TouchEvent.Moved);
        }
        else
        {
            MakeTouchCallbacks(tracker_index, TouchEvent.Touched);
        }
    }
    #endregion

    /// <summary>
    /// Frame update processing touches (or the mouse instead of touch gui) and releasing trackers no longer touched
    /// </summary>
    private void LateUpdate()
    {
        // Marking every tracker Free at the start of the frame is what detects a release. Only
        // trackers refreshed by MakeTrackerAlive this frame go back to Touched, so any tracker
        // still Free at the loop below lost its finger. This step must run before input is read.
        FreeAllTrackers();

        // update mouse if not on touch platform or just running in editor (editor verson is definetly a touch version, but more convenient to use mouse here ;P)
        if (Application.isEditor || !isTouchPlatform())
        {
            // The press position is saved before the simulation runs, so the first delta is zero.
            if (Input.GetMouseButtonDown(0))
            {
                _LastMouseSimPos = Input.mousePosition;
            }
            if (Input.GetMouseButton(0))
            {
                UpdateOnTouchSimulation();
            }
        }
        else
        {
            Touch[] touches = Input.touches;
            // At most MaxTouches touches are handled each frame. Further touches are skipped and
            // never get a tracker or events.
            for (int i = 0; i < Mathf.Min(touches.Length, MaxTouches); i++)
            {
                UpdateOnTouch(ref touches[i]);
            }
        }
        for (int i = 0; i < Trackers.Length; i++)
		{
            // A tracker that is Free but still holds a TouchID of 0 or more was touched last frame
            // and not this one, so it gets a Detouched. A TouchID of -1 marks a tracker that was
            // never used or was already killed, so it is skipped.
            if (Trackers[i].State == TrackerState.Free && Trackers[i].TouchID >= 0)
            {
                MakeTouchCallbacks(i, TouchEvent.Detouched);
            }
        }
	}
    /// <summary>
    /// Mobile Platform specification
    /// </summary>
    /// <returns>True if touch screen is available</returns>
    private bool isTouchPlatform()
    {
        // Only iPhone and Android players count as touch platforms. Every other platform uses the
        // mouse path.
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }

    /// <summary>
    /// Clears all callbacks configured for touch agent (can be useful sometimes :))
    /// </summary>
    public void UnregisterAllCollider2Ds()
    {
        TouchableCollider2Ds.Clear();
        Collider2DHandlers.Clear();
    }

    /// <summary>
    /// Clears register calls for TouchEvent Callbacks
    /// </summary>
    public void ClearOnTouchEvent()
    {
        // Delete TouchEvent Handler
        OnTouchEvent = null;
    }

    /// <summary>
    /// Culling layermask for default layers (according to LayerMask) - use this for use in Layer(-combination)
    /// check (default: untracked)
    /// </summary>
    /// <param name="l">Number of the layer</param>
    /// <returns>True if Layer is within the Flags</returns>
    public bool isLayerOn(int l)
    {
        // l is not masked here. Use a layer number from 0 to 31.
        int layermask = 1 << l;
        int lm = (int)Culling;
        return (lm & layermask) != 0;
    }

    /// <summary>
    /// Culling layermask for default layers (according to LayerMask) - use this for the opposite of TurnLayerOn(l)
    /// check (default: untracked)
    /// </summary>
    /// <param name="l">Number of the layer</param>
    public void TurnLayerOff(int l)
    {
        // The shift count is taken modulo 32, so l = 33 clears bit 1.
        Culling = Culling & ~(1 << l);
    }

    /// <summary>
    /// Culling layermask for default layers (according to LayerMask) - use this for the opposite of TurnLayerOff(l)
    /// check (default: untracked)
    /// </summary>
    /// <param name="l">Number of the layer</param>
    public void TurnLayerOn(int l)
    {
        Culling = Culling | (1 << l);
    }

    /// <summary>
    /// Culling layermask for default layers (according to LayerMask) - use this for the opposite of TurnOffExcept(l)
    /// check (default: untracked)
    /// </summary>
    public void TurnOnAllLayers()
    {
        // -1 has all 32 bits set, so every layer is included.
        Culling = -1;
    }

    /// <summary>
    /// Culling layermask for default layers (according to LayerMask) - use this for the opposite of TurnOnAllLayers()
    /// check (default: untracked)
    /// </summary>
    /// <param name="l">Number of the layer</param>
    public void TurnOffExcept(int l)
    {
        // This replaces the whole mask with the single bit for layer l, turning every other layer
        // off.
        Culling = 1 << l;
    }
}
