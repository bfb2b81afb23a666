using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using UnityEngine;

/// <summary>
/// One timed step of the scene walk. A one-second timer counts down the sound length. At zero the
/// job moves the handler to the next shape and calls the callback. For plain shapes it then queues
/// a follow-up job whose wait comes from the new shape's voice-over.
/// </summary>
public class job
{
    public delegate void ReadNextShape(shapeHandler chat);

    private Dictionary<string, float> clipsDictionaryJob;
    private APShapeElement nextElement;

    private APShapeElement nextParent;
    private ReadNextShape readnextshape;
    private shapeHandler shape;
    private float soundLength;
    private System.Timers.Timer t;
    private int time;

    private Thread thread;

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
        // System.Timers.Timer raises Elapsed on a thread-pool thread, so process never runs on
        // Unity's main thread.
        t = new System.Timers.Timer(1000);
        // Hook up the Elapsed event for the timer. 
        t.Elapsed += new ElapsedEventHandler(process);
        t.Start();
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

    private void process(object source, ElapsedEventArgs e)
    {
        // Both counters drop before the pause check, so seconds spent paused still count against
        // the wait.
        time--;
        soundLength--;
        if (startMissions.isPauseEnable)
        {
            return;
        }
        // Fires on the first tick where the remaining length reaches zero or below. A length of
        // 2.5 fires on the third tick (1.5, 0.5, -0.5), and a length of 0 or less fires on the
        // first.
        if (soundLength <= 0)
        {
            // The timer is single-use: it is stopped and released before the walk advances.
            t.Stop();
            t.Dispose();
            ArrayList list = null;
            if (shape.getCurrentShape() != null)
            {
                list = setNextShape(shape.getCurrentShape(), shape.getParentShape());
            }
            // The list holds the next shape and its parent. An empty list leaves the handler on
            // its current shape.
            if (list.Count > 0)
            {
                fillChat(list);
            }
            // The callback sees the handler after it has moved to the next shape.
            if (readnextshape != null)
            {
                readnextshape(shape);
            }
            // Wait for the follow-up job. For a dialogue it is the clip length looked up under the
            // voice-over name minus its last four characters, then minus one second, so "line.ogg"
            // at 5.2 s gives 4.2. A dialogue with no voice-over gives -1, and other shapes give 0.
            // A name missing from the table throws KeyNotFoundException.
            float m = 0;
            if (shape.getCurrentShape().GetType() == typeof (Dialogue))
            {
                if (((Dialogue) shape.getCurrentShape()).getVoiceOver() != null)
                {
                    m = clipsDictionaryJob[
                        ((Dialogue) shape.getCurrentShape()).getVoiceOver()
                            .Substring(
                                0,
                                ((Dialogue) shape.getCurrentShape()).getVoiceOver().Length -
                                4)];
                }
                m = m - 1;
            }
            // The timed chain continues only for shapes not listed here, and only while not paused
            // and not skipping the intro.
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
                job new_job = new job(shape, 0, readnextshape, true, m, clipsDictionaryJob);
                StartGame.instance.jobsList.Add(new_job);
            }
            // The job removes itself from the shared list after queuing its successor.
            if (StartGame.instance.jobsList.Contains(this))
            {
                StartGame.instance.jobsList.Remove(this);
            }
        }
    }

    /// <summary>
    /// Every branch of setNextShape adds entries in pairs, so index 1 exists whenever the list is
    /// non-empty. The parent may be null.
    /// </summary>
    private void fillChat(ArrayList list)
    {
        APShapeElement element = (APShapeElement) list[0];
        APShapeElement parent = null;
        if (list[1] != null)
        {
            parent = (APShapeElement) list[1];
        }
        shape.setCurrentShape(element);
        shape.setParentShape(parent);
    }

    /// <summary>
    /// Returns the next shape and its parent scene, or an empty list when there is no next step. A
    /// scene is entered at its first addable, and an addable advances to the next one in the same
    /// scene. After the last addable, the scene's out-connection time node is returned, and on the
    /// next step that node resolves to whatever the connector points at.
    /// </summary>
    public ArrayList setNextShape(APShapeElement currentShape, APShapeElement parentShape)
    {
        ArrayList list = new ArrayList();
        // A decision maps to itself, so the walk does not move past it here.
        if (currentShape.GetType() == typeof (Decision))
        {
            list.Add(currentShape);
            list.Add(parentShape);
        }
        else if (currentShape.GetType() == typeof (RectSceneShape))
        {
            // A scene with addables starts at the first one. Otherwise it follows its
            // out-connector, where -1 means nothing is connected.
            if (((RectSceneShape) currentShape).GetAddables().Count > 0)
            {
                AddableClasses addobj = (AddableClasses) ((RectSceneShape) currentShape).GetAddables()[0];

                list.Add(addobj);
                list.Add(currentShape);
            }
            else if (((RectSceneShape) currentShape).getOutConnector().GetConnectedInConnectorID() != -1)
            {
                APShapeElement shape =
                    findShape(((RectSceneShape) currentShape).getOutConnector().GetConnectedInConnectorID());
                if (shape != null)
                {
                    // A following scene is reached through the time node first. A scene changer is
                    // returned with no parent.
                    if (shape.GetType() == typeof (RectSceneShape))
                    {
                        list.Add(((RectSceneShape) currentShape).getOutConnectionTimeNode());
                        list.Add(currentShape);
                    }
                    if (shape.GetType() == typeof (RectSceneChanger))
                    {
                        list.Add(shape);
                        list.Add(null);
                    }
                }
            }
        }
        else if (currentShape.GetType() == typeof (OutConnectionTimeNode))
        {
            // The time node's parent is cast to a scene, and that scene's out-connector decides
            // where the walk goes.
            int idInConnector =
                ((RectSceneShape) ((OutConnectionTimeNode) currentShape).getParent()).getOutConnector()
                    .GetConnectedInConnectorID();
            APShapeElement element = findShape(idInConnector);
            if (element.GetType() == typeof (RectSceneShape))
            {
                // Looks the scene up again by its own id, so sh is the first scene in the list
                // with that id.
                int id = ((RectSceneShape) element).GetId();
                APShapeElement sh = findShape(id);
                if (sh != null)
                {
                    if (((RectSceneShape) sh).GetAddables().Count > 0)
                    {
                        AddableClasses addobj = (AddableClasses) ((RectSceneShape) sh).GetAddables()[0];

                        list.Add(addobj);
                        list.Add(sh);
                    }
                    else if (((RectSceneShape) sh).getOutConnector().GetConnectedInConnectorID() != -1)
                    {
                        APShapeElement shape =
                            findShape(((RectSceneShape) sh).getOutConnector().GetConnectedInConnectorID());
                        if (shape != null && shape.GetType() == typeof (RectSceneShape))
                        {
                            list.Add(((RectSceneShape) sh).getOutConnectionTimeNode());
                            list.Add(sh);
                        }
                        else if (shape.GetType() == typeof (RectSceneChanger))
                        {
                            list.Add(shape);
                            list.Add(currentShape);
                        }
                        else if (shape.GetType() == typeof (GameOver))
                        {
                            list.Add(shape);
                            list.Add(currentShape);
                        }
                        else if (shape.GetType() == typeof (GameWin))
                        {
                            list.Add(shape);
                            list.Add(currentShape);
                        }
                        else if (shape.GetType() == typeof (CharacterTransition))
                        {
                            list.Add(shape);
                            list.Add(currentShape);
                        }
                        else if (shape.GetType() == typeof (RectConditionalChooser))
                        {
                            list.Add(shape);
                            list.Add(currentShape);
                        }
                        else if (shape.GetType() == typeof (RectGift))
                        {
                            list.Add(shape);
                            list.Add(currentShape);
                        }
                    }
                }
            }
            else if (element.GetType() == typeof (RectSceneChanger))
            {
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
            RectSceneShape currentScene = (RectSceneShape) parentShape;
            // Addable ids are used as positions in the scene's addable list. With 5 addables, id 3
            // advances to id 4, and id 4 is the last. An id past the end yields an empty list.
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
                // A final decision yields an empty list, which leaves the handler on the current
                // shape.
                if (addobj.GetType() == typeof (Decision))
                {
                    currentShape = addobj;
                }
                else if (currentScene.getOutConnector().GetConnectedInConnectorID() != -1)
                {
                    APShapeElement shape =
                        findShape(currentScene.getOutConnector().GetConnectedInConnectorID());
                    if (shape != null)
                    {
                        // Leaving a scene always goes through its out-connection time node.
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
    /// Linear search over the substory's scenes. Returns the first with a matching id, or null.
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
    /// Stops and releases the timer so this job's step does not run on a later tick.
    /// </summary>
    public void DisposeJob()
    {
        Debug.Log("Timer Did not complete ");
        t.Stop();
        t.Close();
        t.Dispose();
    }
}
