/*
 * Moves through a story graph on a one-second clock. Each job counts a sound length down and, when
 * it runs out, works out the next shape, stores it in the shared shapeHandler and calls the
 * ReadNextShape callback. For most shape types it then queues a successor job in
 * StartGame.instance.jobsList, timed by the next voice-over clip. setNextShape yields an element
 * and parent pair that fillChat copies into the handler, and findShape resolves connector ids
 * among the substory's scenes; DisposeJob halts a job before it fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using UnityEngine;

public class job
{
    /// <summary>
    /// Callback run after each step; it receives the handler whose current shape has just been
    /// advanced.
    /// </summary>
    public delegate void ReadNextShape(shapeHandler chat);

    /// <summary>
    /// Voice-over clip lengths keyed by file name minus its last four characters, read to time the
    /// next job.
    /// </summary>
    private Dictionary<string, float> clipsDictionaryJob;
    private APShapeElement nextElement;

    private APShapeElement nextParent;
    private ReadNextShape readnextshape;
    private shapeHandler shape;
    private float soundLength;
    private System.Timers.Timer timer;
    private int time;

    private Thread thread;

    /// <summary>
    /// The timer starts at once; the job fires when soundlenght has been counted down to zero or
    /// below, one unit per second.
    /// </summary>
    public job(shapeHandler chat, int time, ReadNextShape read, bool consider, float soundlenght,
        Dictionary<string, float> clipsDictionary)
    {
        time = 1;
        clipsDictionaryJob = clipsDictionary;
        soundLength = soundlenght;
        shape = chat;
        this.time = time;
        readnextshape = read;
        StartGame.instance.id = StartGame.idGenerator++;
        // Elapsed fires every 1000 ms on a thread-pool thread, not on Unity's main thread.
        // Example: soundLength 3.5 becomes 2.5, 1.5, 0.5, then -0.5, so the job fires on the
        // fourth tick; 3.0 fires on the third.
        timer = new System.Timers.Timer(1000);
        // Hook up the Elapsed event for the timer. 
        timer.Elapsed += new ElapsedEventHandler(process);
        timer.Start();
    }

    public void setReadNextShape(ReadNextShape read)
    {
        readnextshape = read;
    }

    public ReadNextShape getReadNextShape()
    {
        return readnextshape;
    }

    public APShapeElement getNextElement()
    {
        return nextElement;
    }

    public APShapeElement getNextParenElement()
    {
        return nextParent;
    }

    public shapeHandler getJobShape()
    {
        return shape;
    }

    /// <summary>
    /// One timer tick. Both counters drop before the pause check, so a pause does not hold the
    /// countdown: a job whose length runs out while paused fires on the first tick after the pause
    /// ends.
    /// </summary>
    private void process(object source, ElapsedEventArgs e)
    {
        time--;
        soundLength--;
        if (startMissions.isPauseEnable)
        {
            return;
        }
        if (soundLength <= 0)
        {
            // The timer is shut down before the step is taken; any continuation comes from the new
            // job queued below, not from this one ticking on.
            timer.Stop();
            timer.Dispose();
            ArrayList list = null;
            if (shape.getCurrentShape() != null)
            {
                list = setNextShape(shape.getCurrentShape(), shape.getParentShape());
            }
            // An empty list leaves the handler's current and parent shapes unchanged, yet the
            // callback below still runs.
            if (list.Count > 0)
            {
                fillChat(list);
            }
            // Runs after fillChat, so the callback sees the shape that was just chosen.
            if (readnextshape != null)
            {
                readnextshape(shape);
            }
            // Delay for the successor: a Dialogue with a voice-over uses that clip's length minus
            // one. For example "intro.ogg" looks up "intro", and a length of 5.0 gives 4.0, so the
            // next job fires on its fourth tick. A Dialogue without a voice-over gets -1, and any
            // other shape gets 0; both fire on the first tick.
            float nextSoundLength = 0;
            if (shape.getCurrentShape().GetType() == typeof (Dialogue))
            {
                if (((Dialogue) shape.getCurrentShape()).getVoiceOver() != null)
                {
                    // A name that is missing from clipsDictionaryJob, or shorter than four
                    // characters, makes this lookup throw.
                    nextSoundLength = clipsDictionaryJob[
                        ((Dialogue) shape.getCurrentShape()).getVoiceOver()
                            .Substring(
                                0,
                                ((Dialogue) shape.getCurrentShape()).getVoiceOver().Length -
                                4)];
                }
                nextSoundLength = nextSoundLength - 1;
            }
            // The automatic chain stops at Decision, RectGift, RectConditionalChooser, BgSelector,
            // GameWin, GameOver and RectSceneChanger, and whenever a pause or an intro skip is
            // active; no successor job is queued then.
            if (shape.getCurrentShape().GetType() != typeof (Decision) &&
                shape.getCurrentShape().GetType() != typeof (RectGift) &&
                shape.getCurrentShape().GetType() != typeof (RectConditionalChooser) &&
                shape.getCurrentShape().GetType() != typeof (BgSelector) &&
                shape.getCurrentShape().GetType() != typeof (GameWin) &&
                shape.getCurrentShape().GetType() != typeof (GameOver) &&
                shape.getCurrentShape().GetType() != typeof (RectSceneChanger) &&
                shape.getCurrentShape().GetType() != typeof (RectGift) &&
                !startMissions.isPauseEnable && !introhandler.isSkip)
            {
                job new_job = new job(shape, 0, readnextshape, true, nextSoundLength, clipsDictionaryJob);
                StartGame.instance.jobsList.Add(new_job);
            }
            if (StartGame.instance.jobsList.Contains(this))
            {
                StartGame.instance.jobsList.Remove(this);
            }
        }
    }

    /// <summary>
    /// Expects the pair built by setNextShape: item 0 becomes the current shape and item 1 becomes
    /// the parent.
    /// </summary>
    private void fillChat(ArrayList list)
    {
        APShapeElement element = (APShapeElement) list[0];
        APShapeElement parent = null;
        // A null parent, as produced when a scene leads straight to a RectSceneChanger, clears the
        // handler's parent.
        if (list[1] != null)
        {
            parent = (APShapeElement) list[1];
        }
        shape.setCurrentShape(element);
        shape.setParentShape(parent);
    }

    /// <summary>
    /// Returns either an empty list or exactly one element and parent pair, chosen by the current
    /// shape's exact runtime type, so subclasses fall through to the empty result. Decision,
    /// RectSceneChanger, RectGift and RectConditionalChooser return themselves with the same
    /// parent, so the handler stays on them.
    /// </summary>
    public ArrayList setNextShape(APShapeElement currentShape, APShapeElement parentShape)
    {
        ArrayList list = new ArrayList();
        if (currentShape.GetType() == typeof (Decision))
        {
            list.Add(currentShape);
            list.Add(parentShape);
        }
        else if (currentShape.GetType() == typeof (RectSceneShape))
        {
            // A scene with addables starts at its first one, with the scene as parent; otherwise
            // its out connector is followed, where -1 means unconnected.
            if (((RectSceneShape) currentShape).GetAddables().Count > 0)
            {
                AddableClasses addobj = (AddableClasses) ((RectSceneShape) currentShape).GetAddables()[0];

                list.Add(addobj);
                list.Add(currentShape);
            }
            else if (((RectSceneShape) currentShape).getOutConnector().GetConnectedInConnectorID() != -1)
            {
                APShapeElement target =
                    findShape(((RectSceneShape) currentShape).getOutConnector().GetConnectedInConnectorID());
                if (target != null)
                {
                    // A following scene is reached through this scene's OutConnectionTimeNode,
                    // while a RectSceneChanger is returned directly with no parent; other target
                    // types add nothing.
                    if (target.GetType() == typeof (RectSceneShape))
                    {
                        list.Add(((RectSceneShape) currentShape).getOutConnectionTimeNode());
                        list.Add(currentShape);
                    }
                    if (target.GetType() == typeof (RectSceneChanger))
                    {
                        list.Add(target);
                        list.Add(null);
                    }
                }
            }
        }
        else if (currentShape.GetType() == typeof (OutConnectionTimeNode))
        {
            int idInConnector =
                ((RectSceneShape) ((OutConnectionTimeNode) currentShape).getParent()).getOutConnector()
                    .GetConnectedInConnectorID();
            APShapeElement element = findShape(idInConnector);
            if (element.GetType() == typeof (RectSceneShape))
            {
                // Looks the scene up again by its own id, so scene is the first one in the list
                // with that id.
                int id = ((RectSceneShape) element).GetId();
                APShapeElement scene = findShape(id);
                if (scene != null)
                {
                    // The next scene opens at its first addable; if it has none, it passes on to
                    // its own time node or to the shape it connects to.
                    if (((RectSceneShape) scene).GetAddables().Count > 0)
                    {
                        AddableClasses addobj = (AddableClasses) ((RectSceneShape) scene).GetAddables()[0];

                        list.Add(addobj);
                        list.Add(scene);
                    }
                    else if (((RectSceneShape) scene).getOutConnector().GetConnectedInConnectorID() != -1)
                    {
                        APShapeElement target =
                            findShape(((RectSceneShape) scene).getOutConnector().GetConnectedInConnectorID());
                        if (target != null && target.GetType() == typeof (RectSceneShape))
                        {
                            list.Add(((RectSceneShape) scene).getOutConnectionTimeNode());
                            list.Add(scene);
                        }
                        else if (target.GetType() == typeof (RectSceneChanger))
                        {
                            list.Add(target);
                            list.Add(currentShape);
                        }
                        else if (target.GetType() == typeof (GameOver))
                        {
                            list.Add(target);
                            list.Add(currentShape);
                        }
                        else if (target.GetType() == typeof (GameWin))
                        {
                            list.Add(target);
                            list.Add(currentShape);
                        }
                        else if (target.GetType() == typeof (CharacterTransition))
                        {
                            list.Add(target);
                            list.Add(currentShape);
                        }
                        else if (target.GetType() == typeof (RectConditionalChooser))
                        {
                            list.Add(target);
                            list.Add(currentShape);
                        }
                        else if (target.GetType() == typeof (RectGift))
                        {
                            list.Add(target);
                            list.Add(currentShape);
                        }
                    }
                }
            }
            else if (element.GetType() == typeof (RectSceneChanger))
            {
                // Targets that are not scenes become the next element, and the time node is kept
                // as parent.
                list.Add(element);
                list.Add(currentShape);
            }
            else if (element.GetType() == typeof (GameOver))
            {
                list.Add(element);
                list.Add(currentShape);
            }
            else if (element.GetType() == typeof (GameWin))
            {
                list.Add(element);
                list.Add(currentShape);
            }
            else if (element.GetType() == typeof (CharacterTransition))
            {
                list.Add(element);
                list.Add(currentShape);
            }
            else if (element.GetType() == typeof (RectConditionalChooser))
            {
                list.Add(element);
                list.Add(currentShape);
            }
            else if (element.GetType() == typeof (RectGift))
            {
                list.Add(element);
                list.Add(currentShape);
            }
        }
        else if (currentShape.GetType() == typeof (Dialogue) ||
                 currentShape.GetType() == typeof (BgSelector) ||
                 currentShape.GetType() == typeof (PrizeDeductor) ||
                 currentShape.GetType() == typeof (PropsChanger) ||
                 currentShape.GetType() == typeof (CharacterTransition) ||
                 currentShape.GetType() == typeof (ClearSpot) ||
                 currentShape.GetType() == typeof (ClearCharacter) ||
                 currentShape.GetType() == typeof (SoundEffect) ||
                 currentShape.GetType() == typeof (Timer))
        {
            // Addables advance in order within their scene, which parentShape must be. Their ids
            // are compared with positions in the scene's addable list: in a scene of 5 addables,
            // id 2 moves to getAddableObject(3) and id 4 is the last.
            RectSceneShape currentScene = (RectSceneShape) parentShape;
            int addableId = ((AddableClasses) currentShape).GetId();
            if (addableId < currentScene.GetAddables().Count - 1)
            {
                AddableClasses addobj = currentScene.getAddableObject(addableId + 1);

                list.Add(addobj);
                list.Add(parentShape);
            }
            else if (addableId == currentScene.GetAddables().Count - 1)
            {
                //last addable
                AddableClasses addobj = currentScene.getAddableObject(addableId);
                // A Decision at the last position leaves the list empty.
                if (addobj.GetType() == typeof (Decision))
                {
                    currentShape = addobj;
                }
                else if (currentScene.getOutConnector().GetConnectedInConnectorID() != -1)
                {
                    // Otherwise, when the scene's out connector points at a shape that findShape
                    // can locate, the scene's OutConnectionTimeNode comes next; ids beyond the
                    // last position yield nothing.
                    APShapeElement target =
                        findShape(currentScene.getOutConnector().GetConnectedInConnectorID());
                    if (target != null)
                    {
                        list.Add(currentScene.getOutConnectionTimeNode());
                        list.Add(parentShape);
                    }
                }
            }
        }
        else if (currentShape.GetType() == typeof (RectSceneChanger))
        {
            Debug.Log("rectSceneChanger====");
            list.Add(currentShape);
            list.Add(parentShape);
        }
        else if (currentShape.GetType() == typeof (RectGift))
        {
            Debug.Log("rectSceneChanger====");
            list.Add(currentShape);
            list.Add(parentShape);
        }
        else if (currentShape.GetType() == typeof (RectConditionalChooser))
        {
            list.Add(currentShape);
            list.Add(parentShape);
        }
        return list;
    }

    /// <summary>
    /// Searches only the current substory's scene list, in order, and returns the first shape whose
    /// GetId matches, or null when none does; addables inside scenes are not searched.
    /// </summary>
    public APShapeElement findShape(int id)
    {
        SubStory substories = shape.getSubstories();
        ArrayList scenes = substories.GetScenes();
        for (int i = 0; i < scenes.Count; i++)
        {
            APShapeElement shapeObj = (APShapeElement) scenes[i];
            if (shapeObj.GetId() == id)
            {
                return shapeObj;
            }
        }
        return null;
    }

    /// <summary>
    /// Shuts down this job's timer; unlike process, it advances no shape and queues no successor.
    /// </summary>
    public void DisposeJob()
    {
        Debug.Log("Timer Did not complete ");
        timer.Stop();
        timer.Close();
        timer.Dispose();
    }
}
