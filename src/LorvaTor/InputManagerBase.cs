/*
 * Turns raw mouse down and up notifications into click, double click, press, hold and drag events,
 * and opens a quit prompt on Escape. OnMouse_Down and OnMouse_Up are called from outside and
 * record the clicked object, positions and click count. OnCoreLoop_Update then runs the per-frame
 * timers that choose between click, double click and press, and measures movement for drag. Each
 * handler forwards to LifeCycleManager.Instance before it updates the shared state, so listeners
 * see an event before the counters change.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Runtime.CompilerServices;
using Sirenix.OdinInspector;

namespace LorvaTor
{
		public class InputManagerBase : LifeCycleAttacher, IMouseInputEvents, IKeyboardInputEvents, ICoreLoopEvents, IInitializationEvents
		{
			[HeaderAttribute("Configuration")]
			public	bool						Active = true;
			/// <summary>
			/// When true, the click timer runs only while the button is up, so holding a second
			/// down cannot fire a single click; when false it runs every frame.
			/// </summary>
			[TooltipAttribute("If we hold on the second down should it trigger click and hold or just hold?")]
			public	bool						IndependantClickAndPress;
			/// <summary>
			/// When true, a drag starts on any frame that moves at least MinDistanceToDeltaDrag and
			/// turns into a press after TimeToPressAfterDrag seconds of near-stillness; when false,
			/// a drag starts once the pointer is more than DistanceToStartDrag from the down
			/// position and lasts until release.
			/// </summary>
			public	bool						ResetDragIfIdle = true;

			[HeaderAttribute("Double Click")]
			public	float						TimeToDoDoubleClick = 0.25f;

			[HeaderAttribute("Press")]
			public	float						TimeToStartPress = 0.5f;
			public 	float						TimeToPressAfterDrag = 0.5f;

			[HeaderAttribute("Drag")]
			public 	float						DistanceToStartDrag = 0.5f;
			public 	float						MinDistanceToDeltaDrag = 0.5f;	

			/// <summary>
			/// Value passed to every event list when this object registers in
			/// LifeCycleAttacher.OnEnable.
			/// </summary>
			protected override int GetExecutionOrder()
			{
				return -3000;
			}

			[HeaderAttribute("States")]
			[ShowInInspector]
			private eMouseState				MouseState;
			[ReadOnly]
			public GameObject				ObjectClicked;
			[ReadOnly]
			public bool						m_IsPressing;
			[ReadOnly]
			public bool						m_isDraging;
			private float					m_CurrTimeToDoDoubleClick;
			/// <summary>
			/// Clicks counted since the last click, double click or press; it reaches 2 only inside
			/// one double click window.
			/// </summary>
			private int						m_NumClicks;
			private float					m_CurrTimeToStartPress;
			private float					m_CurrTimetoPressAfterDragIdle;
			private Vector2					m_DraggedVector;
			private Vector2					m_DeltaDragVector;
			private Vector2					m_MouseDownPos;
			private Vector2					m_MouseLastPos;


			#region IntializationEvents
				public void OnInit_AppLaunch()
				{
				}

				public void OnInit_Init()
				{
					// Turns input back on at init, undoing any earlier Active = false; while
					// Active is false, every mouse and keyboard handler returns before forwarding
					// or changing state.
					Active = true;
				}	
			#endregion

			#region CoreLoop
				public virtual void OnCoreLoop_Awake()
				{
				}

				public virtual void OnCoreLoop_Start()
				{
				}

				public virtual void OnCoreLoop_End()
				{
				}

				public virtual void OnCoreLoop_Update()
				{
					// Escape is checked whether or not Active is set; the prompt's Yes button
					// calls Application.Quit.
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						if(MenuManager.MenuScreensRefs != null
						&& MenuManager.MenuScreensRefs.MessageBox != null)
						{
						MenuManager.MenuScreensRefs.MessageBox.Open(	"Do you want to quit?",
																	MessageBox.Builder()
																	.SetOnOpenStartCallback(() => GameManager.OnQuitMenuOpen())
																	.SetOnCloseEndCallback(() => GameManager.OnQuitMenuClose())
																	.SetActiveButtons(eMessageBoxButtons.Yes | eMessageBoxButtons.No)
																	.SetClosingButtons(eMessageBoxButtons.No)
																	.SetYesButtonCallBack(() => Application.Quit())
						);
						}
						else
						{
							Debug.LogErrorFormat("{0}:{1}()-Quit, MessageBox is Null",
								this.name,
								nameof(OnCoreLoop_Update));
						}
					}


					if(MouseState == eMouseState.Down)
					{
						// The double click timer also runs while the button is down, so the window
						// counts from the first down, not from its release.
						m_CurrTimeToDoDoubleClick += Time.deltaTime;
						m_CurrTimeToStartPress += Time.deltaTime;

						// Press fires on every frame past the threshold until a drag starts or the
						// button is released, not just once.
						if(m_CurrTimeToStartPress > TimeToStartPress
						&& m_isDraging == false)
						{
							OnMouse_Press(ObjectClicked);
						}						

						OnMouse_Hold(ObjectClicked);
						SetDrag();
					}
					else if(MouseState == eMouseState.Up)
					{
						if(IndependantClickAndPress == true)
						{
							ClickTimer();
						}
					}

					// In this mode the click timer runs whether the button is up or down, so a
					// second down held past the window still produces a single click.
					if(IndependantClickAndPress == false)
					{
						ClickTimer();
					}
				}

				public virtual void OnCoreLoop_FixedUpdate()
				{
				}

				/// <summary>
				/// With a pending click, a click fires once the accumulated time passes
				/// TimeToDoDoubleClick, and OnMouse_Click zeroes m_NumClicks, which stops further
				/// firing. Example: with 0.25, a first down at 0 s and no second counted release by
				/// about 0.25 s gives a click; a second release before then gives a double click
				/// instead.
				/// </summary>
				private void ClickTimer()
				{
					if(m_NumClicks > 0)
					{
						m_CurrTimeToDoDoubleClick += Time.deltaTime;

						if(m_CurrTimeToDoDoubleClick > TimeToDoDoubleClick)
						{
							OnMouse_Click(ObjectClicked);
						}	
					}
				}

				private void SetDrag()
				{
					// Distances are in screen pixels because Input.mousePosition is. Example: down
					// at (100,100) and now at (100.3,100.4) gives a length of 0.5, which does not
					// exceed a DistanceToStartDrag of 0.5.
					m_DraggedVector = (Vector2)Input.mousePosition - m_MouseDownPos;
					m_DeltaDragVector = (Vector2)Input.mousePosition - m_MouseLastPos;
					m_MouseLastPos = Input.mousePosition;

					if(ResetDragIfIdle)
					{
						// Standing still counts here even when no drag has begun, so a motionless
						// hold sets m_IsPressing after TimeToPressAfterDrag.
						if(m_DeltaDragVector.magnitude < MinDistanceToDeltaDrag)
						{
							m_CurrTimetoPressAfterDragIdle += Time.deltaTime;

							if(m_CurrTimetoPressAfterDragIdle > TimeToPressAfterDrag)
							{
								m_isDraging = false;
								m_IsPressing = true;
							}
						}
						else
						{
							m_CurrTimetoPressAfterDragIdle = 0;
							if(m_isDraging == false)
							{
								m_isDraging = true;
								m_IsPressing = false;
								// Rebasing the down position makes the drag measure from where it
								// began, not from where the button went down.
								m_MouseDownPos = m_MouseLastPos = Input.mousePosition;	
								Debug.Log(Input.mousePosition);
							}
						}
					}
					else
					{
						if(m_DraggedVector.magnitude > DistanceToStartDrag && m_DeltaDragVector.magnitude > 0)
						{
							m_isDraging = true;
						}
					}

					if(m_isDraging)
					{
						// The delta passed on is this frame's movement, not the total distance
						// from the down position.
						OnMouse_Drag(ObjectClicked, m_DeltaDragVector);	
					}
				}
			#endregion
			

			#region IMouseInput
				public virtual void OnMouse_Down(GameObject i_ObjectClicked)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnMouse_Down(i_ObjectClicked);

					#region MyCode

						ObjectClicked = i_ObjectClicked;
						MouseState = eMouseState.Down;
						m_MouseDownPos = m_MouseLastPos = Input.mousePosition;
						m_CurrTimetoPressAfterDragIdle = 0;

						// The timer resets only on the first down of a sequence, so a second down
						// keeps counting inside the same double click window.
						if(m_NumClicks == 0)
						{
							m_CurrTimeToDoDoubleClick = 0;
						}
						
					#endregion
				}

				public virtual void OnMouse_Hold(GameObject i_ObjectClicked)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnMouse_Hold(i_ObjectClicked);

					#region MyCode
					#endregion
				}

				public virtual void OnMouse_Up(GameObject i_ObjectClicked)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnMouse_Up(i_ObjectClicked);

					#region MyCode
						// A release that ends a drag or a press is not counted as a click.
						if(m_isDraging == false
						&& m_IsPressing == false)
						{
							m_NumClicks++;
						}

						MouseState = eMouseState.Up;
						m_IsPressing = false;
						m_CurrTimeToStartPress = 0;
						m_isDraging = false;
			
						// OnMouse_DoubleClick zeroes m_NumClicks, so ClickTimer never sends a
						// single click for the same pair.
						if(m_NumClicks == 2)
						{
							OnMouse_DoubleClick(i_ObjectClicked);
						}
					#endregion
				}

				public virtual void OnMouse_Click(GameObject i_ObjectClicked)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnMouse_Click(i_ObjectClicked);

					#region MyCode

						m_NumClicks = 0;
						// A click that fires during a held second down leaves the held object to the
						// hold, press and drag that follow.
						if(MouseState != eMouseState.Down)
						{
							ObjectClicked = null;
						}
					#endregion
				}

				public virtual void OnMouse_DoubleClick(GameObject i_ObjectClicked)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnMouse_DoubleClick(i_ObjectClicked);

					#region MyCode
					m_NumClicks = 0;
					ObjectClicked = null;
					#endregion
				}

				public virtual void OnMouse_Press(GameObject i_ObjectClicked)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnMouse_Press(i_ObjectClicked);

					#region MyCode
					// Marking pressing keeps the coming release from counting as a click, and
					// zeroing the count drops any pending single click.
					m_IsPressing = true;
					m_NumClicks = 0;
					#endregion
				}	

				public virtual void OnMouse_Drag(GameObject i_ObjectClicked, Vector2 i_DeltaVector)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnMouse_Drag(i_ObjectClicked, i_DeltaVector);

				}
			#endregion

			#region IKeyboardInput
				public virtual void OnKeyboard_KeyDown(KeyCode i_KeyCode)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnKeyboard_KeyDown(i_KeyCode);

				}

				public virtual void OnKeyboard_KeyHold(KeyCode i_KeyCode)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnKeyboard_KeyHold(i_KeyCode);
					
				}

				public virtual void OnKeyboard_KeyUp(KeyCode i_KeyCode)
				{
					if(Active == false)
					{
						return;
					}

					LifeCycleManager.Instance.OnKeyboard_KeyUp(i_KeyCode);
				}	

			#endregion
		}
}
