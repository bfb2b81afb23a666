/*
 * Turns a story JSON text asset into a shapeHandler placed at the story's starting scene.
 * ReadStory parses every story and sub-story, building each sub-story's element list through
 * ParseShapeElement, which builds each scene's addables through ParseAddablesClasses. fillShape
 * then takes one sub-story and runs findEntryShape to collect every element that some out
 * connector points at. It picks the single scene shape nothing points at as the current shape.
 * Connectors name their targets by numeric ID, which findRectShape resolves by linear search, and
 * the connected lists and shapehandler field are shared state on the one instance that each
 * fillShape call overwrites.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class StoryPicker{
	//===================== Singleton Code === START ================//
	public static StoryPicker Instance = null;

	private StoryPicker(){

	}

	/// <summary>
	/// Creates the StoryPicker on the first call and returns that same object on every later call,
	/// so all callers share its connected lists and its shapehandler field.
	/// </summary>
	public static StoryPicker getInstance(){
		if(Instance == null){
			Instance = new StoryPicker();
		}
		
		return Instance;
	}
	//===================== Singleton Code === END ================//

	//===================== Pick Story Code === START ================//
	shapeHandler shapehandler;

	void Start(){

	}

	void Update(){

	}

	private void pickStory(){
		ReadStory("pkp2_5",0,0,"native");
	}


	/**
	 * Parse the input story from the given asset to shape hierarchies 
	 * Note : This method returns the hierarchy for first sub story of the first story
	 **/ 
	public  shapeHandler ReadStory(string filename,int storyIndex,int subStoryIndex,string assetname){
		TextAsset asset = null;		

		// Only the "native" branch loads anything: it reads a TextAsset from Resources under the
		// "Text/" folder, so the filename "pkp2_5" becomes the path "Text/pkp2_5".
		if(assetname == "native"){
			asset = (TextAsset) Resources.Load("Text/" + filename, typeof(TextAsset));
		}else{
		}

		// The file is one JSON object whose "Stories" array holds the stories, each with an id, a
		// title, a param array and a "subStories" array.
		JSONNode json = JSON.Parse(asset.text);
		int version = json["version"].AsInt;
		
 		System.Collections.ArrayList stories = new System.Collections.ArrayList();
		// Every story in the file is built, not just the one that is returned, and stories and
		// sub-stories keep file order, which the positional lookups in fillShape rely on.
		for(int i=0;i<json["Stories"].AsArray.Count;++i){
			Story targetStory = new Story();
			targetStory.SetId(json["Stories"][i]["id"].AsInt);
			targetStory.SetTitle(json["Stories"][i]["title"]);
			JSONArray param = json["Stories"][i]["param"].AsArray;
			JSONArray subStories = json["Stories"][i]["subStories"].AsArray;

			System.Collections.ArrayList subStoryList = new System.Collections.ArrayList();
			for(int j=0;j<subStories.Count;++j){
				 SubStory targetSubStory = new SubStory();
				 targetSubStory.SetId(subStories[j]["id"].AsInt);
				 targetSubStory.SetTitle(subStories[j]["description"]);
				 
				 System.Collections.ArrayList subparam = new System.Collections.ArrayList();
				 // The sub-story's param entries are kept as raw JSON nodes wrapped in an
				 // ExtraParam; every param array in this class is handled the same way.
				 for(int k=0;k<subStories[j]["param"].AsArray.Count;++k){
				 	subparam.Add(subStories[j]["param"][k]);
				 }

				 ExtraParam subextraparam = new ExtraParam(subparam);
				 targetSubStory.SetExtraParam(subextraparam);

				 // Each entry of "objects" is one flow element; its "id" goes to the element
				 // constructor, and findRectShape matches connector targets against each element's
				 // GetId().
				 JSONArray subStoryObjects = subStories[j]["objects"].AsArray;
				 System.Collections.ArrayList objectList = new System.Collections.ArrayList();

				 for(int s=0;s<subStoryObjects.Count;++s){
				 	string type = subStoryObjects[s]["type"];
				 	// The "type" string picks the element class. A type ParseShapeElement does not
				 	// know yields null, which is left out of the scene list.
				 	APShapeElement shape = ParseShapeElement(type,subStoryObjects[s].AsObject);
				 	if(shape != null){
				 		objectList.Add(shape);
				 	}
				 }
				 // The scene list keeps file order, which decides which element findRectShape
				 // returns when two elements share an id.
				 targetSubStory.SetScenes(objectList);
				 subStoryList.Add(targetSubStory);
			}

			targetStory.setSubstories(subStoryList);
			stories.Add(targetStory);
		}

		return  fillShape(stories,0,0);

	}

	/**
	 * Build the shapes for specific story
	 **/ 
	public shapeHandler fillShape(System.Collections.ArrayList story,int  storyIndex,int substoryIndex){
		// A new handler is made on each call and also stored in the shapehandler field, replacing
		// the one from any earlier call.
		shapehandler = new shapeHandler();
		// The story and sub-story are picked by position in the lists, not by their JSON ids; an
		// index past the end makes the ArrayList indexer throw.
		shapehandler.setSubstories((SubStory) ((Story) story[storyIndex]).getSubstories()[substoryIndex]);


		System.Collections.ArrayList sceneElements = shapehandler.getSubstories().GetScenes();
		APShapeElement firstAPShapeElement = null;
		bool isValid = false;

		// findEntryShape fills nonConnectedShapeList with every scene shape that no out connector
		// points at, and exactly one such scene is accepted as the root.
		findEntryShape(sceneElements);

		// For scenes linked 1 -> 2 -> 3 the list is [1] and scene 1 becomes current; if scenes 1
		// and 4 both lack an incoming link the count is 2, and if 3 links back to 1 every scene
		// has an input and the count is 0.
		if(nonConnectedShapeList.Count > 1){
			
			Debug.LogError("Multiple root scenes : Multiple scenes with no input");
			isValid = false;
		}
		else if(nonConnectedShapeList.Count == 0){
			
			Debug.LogError("Root scene not found : All scenes have input");
			isValid = false;
		}else{
			firstAPShapeElement = (APShapeElement) nonConnectedShapeList[0];

			isValid = true;
		}
		

		// On either error the handler is still returned, with its sub-story set but no current
		// shape assigned here.
		if(isValid){
			shapehandler.setCurrentShape(firstAPShapeElement);
			shapehandler.setParentShape(null);
		}
	
		return shapehandler;
	}


	/// <summary>
	/// These lists are fields, cleared at the start of findEntryShape, so each story is judged on
	/// its own scenes.
	/// </summary>
	public System.Collections.ArrayList connectedShapeList = new System.Collections.ArrayList();
	public System.Collections.ArrayList nonConnectedShapeList = new System.Collections.ArrayList();

	/// <summary>
	/// Works in three passes over the same list: first it records the targets of scene shapes,
	/// conditional choosers and gifts, then the targets of scene changers, and last it marks each
	/// scene shape that was never recorded as unconnected. Types are compared exactly with
	/// GetType(), so a subclass of one of these types is neither followed nor counted as a root,
	/// and other elements such as GameOver and GameWin add no targets.
	/// </summary>
	public void findEntryShape(System.Collections.ArrayList scene){
		connectedShapeList.Clear();
		nonConnectedShapeList.Clear();

		for(int i=0;i<scene.Count;++i){
			APShapeElement element = (APShapeElement) scene[i];

			if(element.GetType() == typeof(RectSceneShape)){
				//Look for outConnection 
				OutConnector outconnection = ((RectSceneShape) element).getOutConnector();
				RectSceneShape sceneShape = (RectSceneShape)element;
				// A scene wired to a Decision is followed only through its decision nodes' out
				// connectors; its own out connector is read only when it has no decisions.
				if(sceneShape.isConnectedWithDecisions()){
					Decision connectedDecisions = sceneShape.getDecisionObject();
					System.Collections.ArrayList nodes = connectedDecisions.GetDecisionNodes();
					foreach(DecisionNode node in nodes){
						OutConnector nodeOutConnector = node.GetOutConnector();
						// An ID of -1 marks an unconnected connector and is skipped; an ID
						// matching no element in this sub-story is skipped too, because
						// findRectShape returns null for it.
						if(nodeOutConnector.GetConnectedInConnectorID() != -1){
							APShapeElement outputshape = findRectShape(nodeOutConnector.GetConnectedInConnectorID(),scene);	
							if(outputshape != null){
								// The same target can be added more than once when several
								// connectors point at it; later code only tests membership, so
								// duplicates do not change the result.
								connectedShapeList.Add(outputshape);
							}
						}
							
					}

				}else{
				
					if(outconnection.GetConnectedInConnectorID() != -1){
						
						APShapeElement outputshape = findRectShape(outconnection.GetConnectedInConnectorID(),scene);	
						if(outputshape != null){
							connectedShapeList.Add(outputshape);
						}
					}else{
						
					}

				}
				
			}else if(element.GetType() == typeof(RectConditionalChooser)){
				RectConditionalChooser chooser = (RectConditionalChooser) element;
				// Every out connector of a conditional chooser counts as an incoming link for its
				// target, not only one branch.
				OutConnector[] outconnection = chooser.getAllOutConnections();
				for(int j=0;j<outconnection.Length;++j){
					if(outconnection[j].GetConnectedInConnectorID() != -1){
						APShapeElement outputshape = findRectShape(outconnection[j].GetConnectedInConnectorID(),scene);	
						if(outputshape != null){
							connectedShapeList.Add(outputshape);
						}
					}else{
						
					}
				}
			}
			else if(element.GetType() == typeof(RectGift)){
				RectGift gift = (RectGift) element;
				// Gifts are handled like conditional choosers: each connector from
				// getAllOutConnections that has a target marks that target as connected.
				OutConnector[] outconnection = gift.getAllOutConnections();
				for(int j=0;j<outconnection.Length;++j){
					if(outconnection[j].GetConnectedInConnectorID() != -1){
						APShapeElement outputshape = findRectShape(outconnection[j].GetConnectedInConnectorID(),scene);	
						if(outputshape != null){
							connectedShapeList.Add(outputshape);
						}
					}else{
						
					}
				}
			}
		}

		// Scene changers are scanned in a separate pass but add to the same connectedShapeList, so
		// a scene reached only through a changer is still not a root.
		for(int i=0;i<scene.Count;++i){
			APShapeElement element = (APShapeElement) scene[i];
			if(element.GetType() == typeof(RectSceneChanger)){
				RectSceneChanger sceneChanger = (RectSceneChanger) element;
				OutConnector changerOutConnector = sceneChanger.getOutConnector();
				if(changerOutConnector.GetConnectedInConnectorID() != -1){
					APShapeElement nextShape = findRectShape(changerOutConnector.GetConnectedInConnectorID(),scene);
					if(nextShape != null){
						connectedShapeList.Add(nextShape);
					}
				}
			}
		}
			
		// Only RectSceneShape elements can become roots; a gift, chooser, changer or end element
		// with no incoming link is never reported.
		foreach (APShapeElement element in scene)
		{
			
			if(element.GetType() == typeof(RectSceneShape)){
				
				if(connectedShapeList.Contains(element) == false){
					nonConnectedShapeList.Add(element);
				}
			}
		}
	}

	/// <summary>
	/// Searches every element in the list, not only rectangles, and returns the first whose GetId()
	/// equals id, or null when none does; for target 7 in ids [3, 7, 7] it returns the element at
	/// position 1.
	/// </summary>
	public  APShapeElement findRectShape(int id,System.Collections.ArrayList scenes){
		for(int i=0;i<scenes.Count;++i){
			APShapeElement element = (APShapeElement) scenes[i];
			if(element.GetId() == id){
				return element;
			}
		}

		return null;
	}


	/// <summary>
	/// Builds one flow element from its JSON object, choosing the class by the case-sensitive type
	/// string "Scene", "gameover", "gamewon", "scenechanger", "gift" or "condition".
	/// </summary>
	public APShapeElement ParseShapeElement(string type,JSONClass obj){
		
		APShapeElement content = null;
		switch(type){
			// Scene elements have one in connector, one out connector and a list of addables
			// parsed from the "Addables" array.
			case "Scene" : {
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				for(int i=0;i<obj["param"].AsArray.Count;++i){
			 	 	param.Add(obj["param"].AsArray[i]);
			    }
			    ExtraParam extraparam = new ExtraParam(param);

			    System.Collections.ArrayList outparam = new System.Collections.ArrayList();
			    for(int i=0;i<obj["OutConnector"]["param"].AsArray.Count;++i){
			 	 	outparam.Add(obj["OutConnector"]["param"].AsArray[i]);
			    }
			    ExtraParam outextraparam = new ExtraParam(outparam);

			    // Out connectors read their link id from the lower-case key "linkid", while
			    // elements use "linkId"; ConnectedInConnectorID holds the target element's id,
			    // with -1 meaning no target.
			    OutConnector outconnector = new OutConnector(obj["OutConnector"]["ConnectedInConnectorID"].AsInt,
			    obj["OutConnector"]["id"].AsInt,
			    obj["OutConnector"]["linkid"].AsInt,
			    obj["OutConnector"]["text"],
			    obj["OutConnector"]["time"].AsInt,
			    outextraparam,
			    obj["OutConnector"]["type"]
			    );

			    System.Collections.ArrayList inparam = new System.Collections.ArrayList();
			    for(int i=0;i<obj["InConnector"]["param"].AsArray.Count;++i){
			 	 	inparam.Add(obj["InConnector"]["param"].AsArray[i]);
			    }
			    ExtraParam inextraparam = new ExtraParam(inparam);

			    // Only the in connector's ID comes from the "InConnector" object; its link id,
			    // text, time and type are taken from the scene element itself.
			    InConnector inconnector = new InConnector(obj["InConnector"]["Id"].AsInt,
			    obj["linkId"].AsInt,
			    obj["text"],
			    obj["time"].AsInt,
			    inextraparam,
			    obj["type"]
			    );

			    // The addables come back in JSON order, one list entry per array entry.
			    System.Collections.ArrayList addableClasses = ParseAddablesClasses(obj["Addables"].AsArray);

			    content = new RectSceneShape(obj["id"].AsInt,
			    obj["linkId"].AsInt,
			    obj["text"],
			    obj["time"].AsInt,
			    extraparam,
			    type,
			    inconnector,
			    outconnector,
			    addableClasses
			    );

			}
			break;

			// End elements have no out connector, so findEntryShape follows nothing from them;
			// here every in connector field comes from the "InConnector" object.
			case "gameover" :{
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				for(int i=0;i<obj["param"].AsArray.Count;++i){
			 	 	param.Add(obj["param"].AsArray[i]);
			    }
			    ExtraParam extraparam = new ExtraParam(param);

			    System.Collections.ArrayList inparam = new System.Collections.ArrayList();
			    for(int i=0;i<obj["InConnector"]["param"].AsArray.Count;++i){
			 	 	inparam.Add(obj["InConnector"]["param"].AsArray[i]);
			    }
			    ExtraParam inextraparam = new ExtraParam(inparam);

			    InConnector inconnector = new InConnector(obj["InConnector"]["Id"].AsInt,
			    obj["InConnector"]["linkId"].AsInt,
			    obj["InConnector"]["text"],
			    obj["InConnector"]["time"].AsInt,
			    inextraparam,
			    obj["InConnector"]["type"]
			    );

			    
				content = new GameOver(obj["id"].AsInt,
				obj["linkId"].AsInt,
				obj["text"],
				obj["time"].AsInt,
				extraparam,
				obj["type"],
				inconnector
				);

			}
			break;

			// Parsed exactly like "gameover", except that a GameWin is built.
			case "gamewon" :{
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				for(int i=0;i<obj["param"].AsArray.Count;++i){
			 	 	param.Add(obj["param"].AsArray[i]);
			    }
			    ExtraParam extraparam = new ExtraParam(param);

			     System.Collections.ArrayList inparam = new System.Collections.ArrayList();
			    for(int i=0;i<obj["InConnector"]["param"].AsArray.Count;++i){
			 	 	inparam.Add(obj["InConnector"]["param"].AsArray[i]);
			    }
			    ExtraParam inextraparam = new ExtraParam(inparam);

			    InConnector inconnector = new InConnector(obj["InConnector"]["Id"].AsInt,
			    obj["InConnector"]["linkId"].AsInt,
			    obj["InConnector"]["text"],
			    obj["InConnector"]["time"].AsInt,
			    inextraparam,
			    obj["InConnector"]["type"]
			    );

				content = new GameWin(obj["id"].AsInt,
				obj["linkId"].AsInt,
				obj["text"],
				obj["time"].AsInt,
				extraparam,
				obj["type"],
				inconnector
				);

			}
			break;


			// A scene changer takes its text from "sceneText", which is passed both as the element
			// text and as its own scene text argument, together with the "animation" and "image"
			// names.
			case "scenechanger" : {
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				for(int i=0;i<obj["param"].AsArray.Count;++i){
			 	 	param.Add(obj["param"].AsArray[i]);
			    }
			    ExtraParam extraparam = new ExtraParam(param);

			    System.Collections.ArrayList outparam = new System.Collections.ArrayList();
			    for(int i=0;i<obj["OutConnector"]["param"].AsArray.Count;++i){
			 	 	outparam.Add(obj["OutConnector"]["param"].AsArray[i]);
			    }
			    ExtraParam outextraparam = new ExtraParam(outparam);

			    OutConnector outconnector = new OutConnector(obj["OutConnector"]["ConnectedInConnectorID"].AsInt,
			    obj["OutConnector"]["id"].AsInt,
			    obj["OutConnector"]["linkid"].AsInt,
			    obj["OutConnector"]["text"],
			    obj["OutConnector"]["time"].AsInt,
			    outextraparam,
			    obj["OutConnector"]["type"]
			    );

			     System.Collections.ArrayList inparam = new System.Collections.ArrayList();
			    for(int i=0;i<obj["InConnector"]["param"].AsArray.Count;++i){
			 	 	inparam.Add(obj["InConnector"]["param"].AsArray[i]);
			    }
			    ExtraParam inextraparam = new ExtraParam(inparam);

			    InConnector inconnector = new InConnector(obj["InConnector"]["Id"].AsInt,
			    obj["linkId"].AsInt,
			    obj["text"],
			    obj["time"].AsInt,
			    inextraparam,
			    obj["type"]
			    );

			    content = new RectSceneChanger(obj["id"].AsInt,
			    obj["linkId"].AsInt,
			    obj["sceneText"],
			    obj["time"].AsInt,
			    extraparam,
			    type,
			    inconnector,
			    outconnector,
			    obj["animation"],
			    obj["sceneText"],
			    obj["image"]
			    );

			}
			break;

			// A gift has three out connectors, read from "OutConnector1" to "OutConnector3", plus
			// string arrays of prizes, texts and icons.
			case "gift" :{
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				for(int i=0;i<obj["param"].AsArray.Count;++i){
			 	 	param.Add(obj["param"].AsArray[i]);
			    }
			    ExtraParam extraparam = new ExtraParam(param);

			    //---------------------------------------------

			     string[] prizes = new string[obj["prizes"].AsArray.Count];
			    // Each string array is sized to its JSON array's count and filled in order, so
			    // index k in one array lines up with index k in another only if the JSON arrays
			    // do.
			    for(int i=0;i<obj["prizes"].AsArray.Count;++i){
			 	 	prizes[i] = obj["prizes"].AsArray[i];
			    }

			    string[] texts = new string[obj["texts"].AsArray.Count];
			    for(int i=0;i<obj["texts"].AsArray.Count;++i){
			 	 	texts[i] = obj["texts"].AsArray[i];
			    }

			    string[] icons = new string[obj["icons"].AsArray.Count];
			    for(int i=0;i<obj["icons"].AsArray.Count;++i){
			 	 	icons[i] = obj["icons"].AsArray[i];
			    }

			    System.Collections.ArrayList outparam1 = new System.Collections.ArrayList();
			    for(int i=0;i<obj["OutConnector1"]["param"].AsArray.Count;++i){
			 	 	outparam1.Add(obj["OutConnector1"]["param"].AsArray[i]);
			    }
			    ExtraParam outextraparam1 = new ExtraParam(outparam1);

			    OutConnector outconnector1 = new OutConnector(obj["OutConnector1"]["ConnectedInConnectorID"].AsInt,
			    obj["OutConnector1"]["id"].AsInt,
			    obj["OutConnector1"]["linkid"].AsInt,
			    obj["OutConnector1"]["text"],
			    obj["OutConnector1"]["time"].AsInt,
			    outextraparam1,
			    obj["OutConnector1"]["type"]
			    );

				 System.Collections.ArrayList outparam2 = new System.Collections.ArrayList();
				 for(int i=0;i<obj["OutConnector2"]["param"].AsArray.Count;++i){
				 	outparam2.Add(obj["OutConnector2"]["param"].AsArray[i]);
				 }
				 ExtraParam outextraparam2  = new ExtraParam(outparam2);

			    OutConnector outconnector2 = new OutConnector(obj["OutConnector2"]["ConnectedInConnectorID"].AsInt,
			    obj["OutConnector2"]["id"].AsInt,
			    obj["OutConnector2"]["linkid"].AsInt,
			    obj["OutConnector2"]["text"],
			    obj["OutConnector2"]["time"].AsInt,
			    outextraparam2,
			    obj["OutConnector2"]["type"]
			    );



			     System.Collections.ArrayList outparam3 = new System.Collections.ArrayList();
				 for(int i=0;i<obj["OutConnector3"]["param"].AsArray.Count;++i){
				 	outparam3.Add(obj["OutConnector3"]["param"].AsArray[i]);
				 }
				 ExtraParam outextraparam3  = new ExtraParam(outparam3);

			    OutConnector outconnector3 = new OutConnector(obj["OutConnector3"]["ConnectedInConnectorID"].AsInt,
			    obj["OutConnector3"]["id"].AsInt,
			    obj["OutConnector3"]["linkid"].AsInt,
			    obj["OutConnector3"]["text"],
			    obj["OutConnector3"]["time"].AsInt,
			    outextraparam3,
			    obj["OutConnector3"]["type"]
			    );

			     System.Collections.ArrayList inparam = new System.Collections.ArrayList();
			    for(int i=0;i<obj["InConnector"]["param"].AsArray.Count;++i){
			 	 	inparam.Add(obj["InConnector"]["param"].AsArray[i]);
			    }
			    ExtraParam inextraparam = new ExtraParam(inparam);

			    InConnector inconnector = new InConnector(obj["InConnector"]["Id"].AsInt,
			    obj["linkId"].AsInt,
			    obj["text"],
			    obj["time"].AsInt,
			    inextraparam,
			    obj["type"]
			    );

			    // The arrays are passed as texts, then icons, then prizes, which differs from the
			    // order they were read in.
			    content = new RectGift(obj["id"].AsInt,
			    obj["linkId"].AsInt,
			    obj["text"],
			    obj["time"].AsInt,
			    extraparam,
			    type,
			    inconnector,
			    outconnector1,
			    outconnector2,
			    outconnector3,
			    texts,
			    icons,
			    prizes
			    );

			}
			break;
			// A condition has two out connectors and a "prize" string, and unlike the other
			// elements it passes no type string to its constructor.
			case "condition": {
				 System.Collections.ArrayList param = new System.Collections.ArrayList();
				for(int i=0;i<obj["param"].AsArray.Count;++i){
			 	 	param.Add(obj["param"].AsArray[i]);
			    }
			    ExtraParam extraparam = new ExtraParam(param);

			    System.Collections.ArrayList outparam1 = new System.Collections.ArrayList();
			    for(int i=0;i<obj["OutConnector1"]["param"].AsArray.Count;++i){
			 	 	outparam1.Add(obj["OutConnector1"]["param"].AsArray[i]);
			    }
			    ExtraParam outextraparam1 = new ExtraParam(outparam1);

			    OutConnector outconnector1 = new OutConnector(obj["OutConnector1"]["ConnectedInConnectorID"].AsInt,
			    obj["OutConnector1"]["id"].AsInt,
			    obj["OutConnector1"]["linkid"].AsInt,
			    obj["OutConnector1"]["text"],
			    obj["OutConnector1"]["time"].AsInt,
			    outextraparam1,
			    obj["OutConnector1"]["type"]
			    );

				 System.Collections.ArrayList outparam2 = new System.Collections.ArrayList();
				 for(int i=0;i<obj["OutConnector2"]["param"].AsArray.Count;++i){
				 	outparam2.Add(obj["OutConnector2"]["param"].AsArray[i]);
				 }
				 ExtraParam outextraparam2  = new ExtraParam(outparam2);

			    OutConnector outconnector2 = new OutConnector(obj["OutConnector2"]["ConnectedInConnectorID"].AsInt,
			    obj["OutConnector2"]["id"].AsInt,
			    obj["OutConnector2"]["linkid"].AsInt,
			    obj["OutConnector2"]["text"],
			    obj["OutConnector2"]["time"].AsInt,
			    outextraparam2,
			    obj["OutConnector2"]["type"]
			    );

			     System.Collections.ArrayList inparam = new System.Collections.ArrayList();
			    for(int i=0;i<obj["InConnector"]["param"].AsArray.Count;++i){
			 	 	inparam.Add(obj["InConnector"]["param"].AsArray[i]);
			    }
			    ExtraParam inextraparam = new ExtraParam(inparam);

			    InConnector inconnector = new InConnector(obj["InConnector"]["Id"].AsInt,
			    obj["linkId"].AsInt,
			    obj["text"],
			    obj["time"].AsInt,
			    inextraparam,
			    obj["type"]
			    );

				 content = new RectConditionalChooser(obj["id"].AsInt,
				 obj["linkId"].AsInt,
				 obj["text"],
				 obj["time"].AsInt,
				 extraparam,
				 obj["prize"],
				 outconnector1,
				 outconnector2,
				 inconnector
				 );
			}

			break;
		}
	

	    // Stays null when no case matched; each case keeps its locals in braces so the same names
	    // can be reused across cases.
	    return content;  
	}


	/// <summary>
	/// Builds one AddableClasses object per entry of a scene's "Addables" array, choosing the class
	/// by the case-sensitive "type" field. The result holds exactly one entry per JSON entry in the
	/// same order, and an entry with an unrecognised type adds null, so positions still match the
	/// JSON.
	/// </summary>
	public System.Collections.ArrayList ParseAddablesClasses(JSONArray jsonarray){
		System.Collections.ArrayList instantiatedClasses = new System.Collections.ArrayList();
		ExtraParam extraparam = null;


		for(int i=0;i<jsonarray.Count;++i){
			AddableClasses instantiatedAddableClass = null;
			// Each entry must be a JSON object, because the direct cast throws
			// InvalidCastException otherwise.
			JSONClass singleElement = (JSONClass) jsonarray[i];
			

			System.Collections.ArrayList param = null;
			switch((string) singleElement["type"]){
			case "Dialogue":
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"].AsArray[j]);
				}
				extraparam = new ExtraParam(param);
				// Addables get their position i in the array as their id rather than a JSON id, so
				// reordering the array renumbers them.
				instantiatedAddableClass = new Dialogue(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			    singleElement["typeOfDialog"].AsInt,
			    singleElement["spotId"],
			    singleElement["spotMapping"],
			    singleElement["voiceover"]);
			break;

			case "Timer" : 
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);
				instantiatedAddableClass = new Timer(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"]
			   );
			break;

			case "bgselector":
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);
				instantiatedAddableClass = new BgSelector(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			    singleElement["reset"].AsBool,
			    singleElement["spotMapping"],
			    singleElement["bgName"]
			    );
			break;

			case "prizedeductor" : 
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);
				instantiatedAddableClass = new PrizeDeductor(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			     singleElement["prize"]
			    );
			break;

			case "propschanger":
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);
				instantiatedAddableClass = new PropsChanger(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			    singleElement["spotMapping"],
			    singleElement["reset"].AsBool
			    );
			break;
			case "cartransition":
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);
				// Character transitions read "srcSpot", "destSpot", "charId" and "transitionTime"
				// as strings and only "transitionType" as an int.
				instantiatedAddableClass = new CharacterTransition(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			    singleElement["reset"].AsBool,
			    singleElement["srcSpot"],
			    singleElement["destSpot"],
			    singleElement["charId"],
			    singleElement["transitionTime"],
			    singleElement["transitionType"].AsInt
			    );
			break;

			case "clearspot" : 
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);
				instantiatedAddableClass = new ClearSpot(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			    singleElement["spotMapping"]
			    );

			break;

			case "clearchar": 
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);
				instantiatedAddableClass = new ClearCharacter(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			    singleElement["charMapping"]
			    );
			break;

			case "sfx": 
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);
				instantiatedAddableClass = new SoundEffect(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			    singleElement["fileName"],
			    singleElement["inLoop"].AsBool,
			    singleElement["delay"],
			    singleElement["action"].AsInt
			    );

			break;


			// A Decision holds one DecisionNode per "options" entry, and each node carries its own
			// out connector, which findEntryShape follows instead of the scene's out connector.
			case "Decision":
				param = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["param"].AsArray.Count;++j){
					param.Add(singleElement["param"][j]);
				}
				extraparam = new ExtraParam(param);

				System.Collections.ArrayList decisionnodes = new System.Collections.ArrayList();
				for(int j=0;j<singleElement["options"].AsArray.Count;++j){
					//Make outconnector for the current node
					//go forward

					System.Collections.ArrayList decisionparam = new System.Collections.ArrayList();
					for(int k=0;k<singleElement["options"][j]["param"].AsArray.Count;++k){
						decisionparam.Add(singleElement["options"][j]["param"][k]);
					}
					ExtraParam decisionextraparam = new ExtraParam(decisionparam);

					JSONClass jsonoutconnector = singleElement["options"][j]["OutConnector"].AsObject;

					System.Collections.ArrayList outconnectorextraparam = new System.Collections.ArrayList();
				    for(int k=0;k<jsonoutconnector["param"].AsArray.Count;++k){
				 	 	outconnectorextraparam.Add(jsonoutconnector["param"][k]);
				    }
				    ExtraParam outextraparam = new ExtraParam(outconnectorextraparam);

					OutConnector outconnector = new OutConnector(jsonoutconnector["ConnectedInConnectorID"].AsInt,
					jsonoutconnector["id"].AsInt,
					jsonoutconnector["linkid"].AsInt,
					jsonoutconnector["text"],
					jsonoutconnector["time"].AsInt,
					outextraparam,
					jsonoutconnector["type"]
				    );

					// Option keys differ in case from element keys: "Text", "Prize" and "linkid"
					// are read here, not "text", "prize" or "linkId".
					DecisionNode node = new DecisionNode(singleElement["options"][j]["id"].AsInt,
					singleElement["options"][j]["linkid"].AsInt,
					singleElement["options"][j]["Text"],
					singleElement["options"][j]["time"].AsInt,
					decisionextraparam,
					singleElement["options"][j]["type"],
					singleElement["options"][j]["Prize"],
					outconnector
					);

					decisionnodes.Add(node);


				}

				// The Decision's id is its position in Addables, while each node keeps the id from
				// its own option object.
				instantiatedAddableClass = new Decision(i,
				singleElement["linkId"].AsInt,
				singleElement["text"],
			    singleElement["time"].AsInt,
			    extraparam,
			    singleElement["type"],
			    decisionnodes
			    );

			break;
			}
			

			instantiatedClasses.Add(instantiatedAddableClass);
		}	


		return instantiatedClasses;
	}


}
