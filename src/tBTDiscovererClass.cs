/*
 * Runs a background task that searches for, pairs with, authenticates and connects to a Bluetooth
 * device over the serial-port service, reporting progress through the caller form's MessageUI,
 * StatusUI and DeviceUI. MainThread steps a state machine every 100 ms. While DevicesConnectQueue
 * is empty, it keeps up to three searches in flight on each of two discovery components; their
 * handlers pass found devices to the form and free their slot. Once a device is queued, the loop
 * moves through Pair, Auth and Conn. It ends on DoStop's cancellation or once a connection sets
 * F_BT_Opened, leaving BT_Client connected for the caller.
 */
namespace CylaVan
{
	using System.Collections.Concurrent ;
	using System.Threading ;
	using System.Windows.Forms ;
	using System.Threading.Tasks ;
	using System ;

	using InTheHand.Net.Bluetooth ;
	using InTheHand.Net.Sockets ;

	public class tBTDiscovererClass
	{
		/// <summary>
		/// Created once in the constructor and started by DoStart; IsAlive and DoWait watch it.
		/// </summary>
		private Task task ;
		/// <summary>
		/// Guards the two search counters, which the worker loop increments and the completion
		/// handlers decrement from other threads.
		/// </summary>
		private object LockingObject ;

		private FormBluetooth CallerForm ;

		/// <summary>
		/// Searches in flight per component, capped at three in Disc2.
		/// </summary>
		private int ActiveDiscoveryThreadsAll ;
		private int ActiveDiscoveryThreadsInRange ;

		private CancellationTokenSource cts ;
		private tBT_ThreadState Thread_State ;

		private BluetoothComponent DiscoverComponentAll ;
		private BluetoothComponent DiscoverComponentInRange ;

		/// <summary>
		/// Set to 1 while searching and to 2 once a queued device is taken for pairing.
		/// </summary>
		public int BTMode ;

		public bool F_BT_Opened ;

		public BluetoothClient BT_Client ;
		public BluetoothDeviceInfo BT_Device ;
		/// <summary>
		/// Passed to the pair request and then to the client.
		/// </summary>
		public string BT_PinCode = "1234" ;

		/// <summary>
		/// Devices to connect to, filled from outside this class; when several are queued, the last
		/// one dequeued is used.
		/// </summary>
		public ConcurrentQueue<BluetoothDeviceInfo> DevicesConnectQueue ;

		/// <summary>
		/// Order matters because Thread_State++ moves to the next member, e.g. Pair2 to Pair3.
		/// Disc3 has no case of its own, so the default branch handles it and resets to Disc.
		/// </summary>
		private enum tBT_ThreadState { Disc, Disc2, Disc3, Pair, Pair2, Pair3, Auth, Auth2, Auth3, Conn, Conn2, Conn3, Idling } ;

		public tBTDiscovererClass(FormBluetooth ACallerForm) // constructor
		{
			this.CallerForm = ACallerForm ;

			this.cts = new CancellationTokenSource() ;
			this.Thread_State = tBT_ThreadState.Disc ;

			this.ActiveDiscoveryThreadsAll = 0 ;
			this.ActiveDiscoveryThreadsInRange = 0 ;
			this.LockingObject = new object() ;

			// Bluetooth
			this.BT_Client = new BluetoothClient() ;
			// Both components share BT_Client, the same client later used to connect.
			this.DiscoverComponentAll = new BluetoothComponent(this.BT_Client) ;
			this.DiscoverComponentInRange = new BluetoothComponent(this.BT_Client) ;
			this.DevicesConnectQueue = new ConcurrentQueue<BluetoothDeviceInfo>() ;

			this.DiscoverComponentAll.DiscoverDevicesProgress += new EventHandler<InTheHand.Net.Bluetooth.DiscoverDevicesEventArgs>(this.DiscoverDevicesProgressAll) ;
			this.DiscoverComponentAll.DiscoverDevicesComplete += new EventHandler<InTheHand.Net.Bluetooth.DiscoverDevicesEventArgs>(this.DiscoverDevicesCompleteAll) ;

			this.DiscoverComponentInRange.DiscoverDevicesProgress += new EventHandler<InTheHand.Net.Bluetooth.DiscoverDevicesEventArgs>(this.DiscoverDevicesProgressInRange) ;
			this.DiscoverComponentInRange.DiscoverDevicesComplete += new EventHandler<InTheHand.Net.Bluetooth.DiscoverDevicesEventArgs>(this.DiscoverDevicesCompleteInRange) ;

			// Thread
			Action<object> ThreadStart = delegate { MainThread() ; } ;
			// LongRunning gives the loop its own thread; nothing runs until DoStart.
			this.task = new Task(ThreadStart, typeof(Program).Assembly.GetName().Name + ".BTDiscoverer", this.cts.Token, TaskCreationOptions.LongRunning) ;
		}

		// --- Start + Stop thread ---

		public void DoStart()
		{
			this.task.Start() ;
		}

		public void DoStop()
		{
			// Only requests cancellation; the loop sees it on its next pass.
			this.cts.Cancel() ;
		}

		public bool IsAlive()
		{
			if (this.task == null)
			{
				return false ;
			}
			else
			{
				return !this.task.IsCompleted ;
			} ;
		}

		public void DoWait()
		{
			// Pumps the message queue while waiting, so called from the UI thread it keeps the
			// form responsive until the worker ends.
			while (this.IsAlive())
			{
				Application.DoEvents() ;
			} ;
		}

		// --- Thread handler ---

		private void MainThread()
		{
			// Retry budget counted in loop passes, shared by Pair3 and Conn2.
			int LongDelay = 0 ;

			while (!this.cts.IsCancellationRequested)
			{
				// Fixed tick for every state, so a budget of 50 means at least about five seconds
				// of retries.
				Thread.Sleep(100) ;
				// An exception leaves Thread_State unchanged, so the same step is retried on the
				// next tick.
				try
				{
					switch (this.Thread_State)
					{
						case tBT_ThreadState.Disc:
							this.CallerForm.MessageUI("Searching for Bluetooth devices...") ;
							this.CallerForm.StatusUI("Searching for Bluetooth devices") ;
							this.BTMode = 1 ;
							this.Thread_State++ ;
							break ;

						case tBT_ThreadState.Disc2:
							if (!this.DevicesConnectQueue.IsEmpty)
							{
								this.BTMode = 2 ;
								this.Thread_State = tBT_ThreadState.Pair ;
							}
							else
							{
								lock (this.LockingObject)
								{
									// Each tick tops each component back up to three searches;
									// completion handlers free the slots, so searching continues
									// until a device is queued.
									if (this.ActiveDiscoveryThreadsAll < 3)
									{
										this.ActiveDiscoveryThreadsAll++ ;
										this.DiscoverComponentAll.DiscoverDevicesAsync(255, false, true, true, false, null) ;
									} ;

									if (this.ActiveDiscoveryThreadsInRange < 3)
									{
										this.ActiveDiscoveryThreadsInRange++ ;
										this.DiscoverComponentInRange.DiscoverDevicesAsync(255, false, false, false, true, null) ;
									} ;
								}
							} ;
							break ;

						case tBT_ThreadState.Pair:
							// Keeps dequeuing while more remain, so the device kept is the last
							// queued; a failed dequeue returns to discovery.
							if (!this.DevicesConnectQueue.TryDequeue(out this.BT_Device))
							{
								this.Thread_State = tBT_ThreadState.Disc ;
							}
							else
							if (this.DevicesConnectQueue.IsEmpty && (this.BT_Device != null))
							{
								this.Thread_State++ ;
							} ;
							break ;

						case tBT_ThreadState.Pair2:
							this.BT_Device.Refresh() ;
							this.CallerForm.DeviceUI(new tBTDevice(this.BT_Device, true)) ;
							this.CallerForm.MessageUI("   Device Name: " + this.BT_Device.DeviceName) ;
							this.CallerForm.MessageUI("   Device Address: " + this.BT_Device.DeviceAddress?.ToString()) ;
							this.CallerForm.MessageUI("Pairing with Bluetooth device...") ;
							this.CallerForm.StatusUI("Pairing with Bluetooth device...") ;
							LongDelay = 50 ;
							this.Thread_State++ ;
							break ;

						case tBT_ThreadState.Pair3:
							// A newly queued device interrupts pairing: Disc3 reaches the default
							// branch, which logs a reset and restarts at Disc, after which Disc2
							// sees the queue.
							if (!this.DevicesConnectQueue.IsEmpty)
							{
								this.Thread_State = tBT_ThreadState.Disc3 ;
							}
							else
							if (BluetoothSecurity.PairRequest(this.BT_Device.DeviceAddress, this.BT_PinCode))
							{
								this.BT_Client.SetPin(this.BT_PinCode) ;
								this.CallerForm.MessageUI("   " + this.BT_Device.DeviceName + " is paired") ;
								this.CallerForm.DeviceUI(new tBTDevice(this.BT_Device, true)) ;
								this.Thread_State = tBT_ThreadState.Auth ;
								LongDelay = 80 ;
							}
							else
							if (LongDelay > 0)
							{
								LongDelay-- ;
							}
							else
							{
								this.CallerForm.MessageUI("   Unable to pair with " + this.BT_Device.DeviceName) ;
								this.Thread_State = tBT_ThreadState.Disc ;
							} ;
							break ;

						case tBT_ThreadState.Auth:
							this.CallerForm.MessageUI("Authenticating Bluetooth device...") ;
							this.CallerForm.StatusUI("Authenticating Bluetooth device") ;
							this.Thread_State++ ;
							break ;

						case tBT_ThreadState.Auth2:
							this.BT_Device.Refresh() ;
							// No retry limit here: the state stays at Auth2 until the device
							// reports authenticated or the task is cancelled.
							if (this.BT_Device.Authenticated)
							{
								this.CallerForm.MessageUI("   " + this.BT_Device.DeviceName + " is authenticated") ;
								this.CallerForm.DeviceUI(new tBTDevice(this.BT_Device, true)) ;
								this.Thread_State = tBT_ThreadState.Conn ;
							}
							else
							{
								this.CallerForm.StatusUI("Authenticating Bluetooth device") ;
							} ;
							break ;

						case tBT_ThreadState.Conn:
							this.CallerForm.StatusUI("Connecting to Bluetooth device...") ;
							this.CallerForm.MessageUI("Connecting to Bluetooth device...") ;
							LongDelay = 10 ;
							this.Thread_State++ ;
							break ;

						case tBT_ThreadState.Conn2:
							try
							{
								this.BT_Device.Refresh() ;

								// Connect is skipped when the client is already connected, so a
								// later pass only rechecks.
								if (!this.BT_Client.Connected)
								{
									this.BT_Client.Connect(this.BT_Device.DeviceAddress, BluetoothService.SerialPort) ;
								} ;

								if (this.BT_Client.Connected)
								{
									this.CallerForm.MessageUI("   Connected to " + this.BT_Device.DeviceName) ;
									this.CallerForm.DeviceUI(new tBTDevice(this.BT_Device, true)) ;
									this.F_BT_Opened = true ;
									this.Thread_State = tBT_ThreadState.Idling ;
								}
								else
								if (--LongDelay < 1)
								{
									this.CallerForm.MessageUI("   Unable to connect to " + this.BT_Device.DeviceName) ;
									this.Thread_State = tBT_ThreadState.Disc ;
								}
								else
								{
									LongDelay-- ;
								} ;
							}
							catch
							{
								if (--LongDelay < 1)
								{
									this.CallerForm.MessageUI("   Unable to connect to " + this.BT_Device.DeviceName) ;
									this.Thread_State = tBT_ThreadState.Disc ;
								}
								else
								{
									LongDelay-- ;
								} ;
							} ;
							break ;
							
						case tBT_ThreadState.Idling:
							break ;

						default:
							this.CallerForm.MessageUI("Bluetooth state reset") ;
							this.Thread_State = tBT_ThreadState.Disc ;
							break ;
					} ;

					// A connection ends the loop and so the task; IsAlive then returns false.
					if (this.F_BT_Opened) {
						break ;
					}
				}
				catch
				{ }
			} ;
		}

		// --- Device discovery handlers ---

		private void DiscoverDevicesProgressAll(object sender, InTheHand.Net.Bluetooth.DiscoverDevicesEventArgs e)
		{
			try
			{
				// Progress and completion handlers report each device; the all-devices pair passes
				// false and the in-range pair passes true to tBTDevice.
				foreach (BluetoothDeviceInfo device in e.Devices)
				{
					device.Refresh() ;
					this.CallerForm.DeviceUI(new tBTDevice(device, false)) ;
				} ;
			}
			catch
			{ } ;
		}

		private void DiscoverDevicesCompleteAll(object sender, InTheHand.Net.Bluetooth.DiscoverDevicesEventArgs e)
		{
			try
			{
				foreach (BluetoothDeviceInfo device in e.Devices)
				{
					device.Refresh() ;
					this.CallerForm.DeviceUI(new tBTDevice(device, false)) ;
				} ;

				lock (this.LockingObject)
				{
					// Frees one slot so Disc2 can start another search; the check keeps the
					// counter from going below zero.
					if (this.ActiveDiscoveryThreadsAll > 0)
					{
						this.ActiveDiscoveryThreadsAll-- ;
					} ;
				}
			}
			catch
			{ } ;
		}

		private void DiscoverDevicesProgressInRange(object sender, InTheHand.Net.Bluetooth.DiscoverDevicesEventArgs e)
		{
			try
			{
				foreach (BluetoothDeviceInfo device in e.Devices)
				{
					device.Refresh() ;
					this.CallerForm.DeviceUI(new tBTDevice(device, true)) ;
				} ;
			}
			catch
			{ } ;
		}

		private void DiscoverDevicesCompleteInRange(object sender, InTheHand.Net.Bluetooth.DiscoverDevicesEventArgs e)
		{
			try
			{
				foreach (BluetoothDeviceInfo device in e.Devices)
				{
					device.Refresh() ;
					this.CallerForm.DeviceUI(new tBTDevice(device, true)) ;
				} ;

				lock (this.LockingObject)
				{
					// Same slot release for the in-range searches.
					if (this.ActiveDiscoveryThreadsInRange > 0)
					{
						this.ActiveDiscoveryThreadsInRange-- ;
					} ;
				}
			}
			catch
			{ } ;
		}
	}
}
