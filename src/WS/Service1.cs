/*
 * Exposes the passive web service's SOAP operations as typed client calls. Each operation has a
 * blocking method plus a Begin/End pair, and each hands a single request object to
 * SoapHttpClientProtocol. That object is a GPSRecord subclass, which is serialized as wrapped
 * document/literal XML and posted to Url. The reply comes back as an object array whose first
 * element is cast to the operation's return type: int for Login, DataSet for VehiclesNameChanged,
 * bool for ConfirmVehicleNameChange and GPSResponse for every other operation. The XmlInclude
 * attributes register every request subclass with the serializer.
 */
namespace trayBlueADL2WEB.WS {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://203.0.113.10/passivewebservices/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GPSRecord))]
    public class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Service1() {
            // The default endpoint is the local machine. Assign Url after construction and before
            // any call to reach another server. The namespace and SOAP action strings in the
            // attributes stay the same whatever Url holds, so the server must publish that same
            // contract.
            this.Url = "http://localhost/passivews/service1.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/Login", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int Login(Login rec) {
            // Invoke looks up this method's SOAP metadata by the name passed here. The string must
            // match the C# method name exactly, and renaming one without the other makes the call
            // fail before anything is sent. The call blocks the calling thread until the reply
            // arrives or Timeout expires. A server fault raises SoapException, and a transport
            // failure raises WebException.
            object[] results = this.Invoke("Login", new object[] {
                        rec});
            // results[0] holds the return value as a boxed int. Login sends only the user and pass
            // strings, and nothing in this class defines what the returned number means.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginLogin(Login rec, System.AsyncCallback callback, object asyncState) {
            // Starts the same Login request without blocking. callback is invoked when the reply
            // or an error arrives, possibly on a worker thread, so any form update it makes needs
            // Control.Invoke. asyncState comes back unchanged through IAsyncResult.AsyncState.
            return this.BeginInvoke("Login", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndLogin(System.IAsyncResult asyncResult) {
            // If the call is still running, EndInvoke waits for it. Any fault or network error is
            // thrown here rather than from BeginLogin, so error handling belongs around this call.
            object[] results = this.EndInvoke(asyncResult);
            // The IAsyncResult must come from BeginLogin. One from BeginAddVehicle would leave a
            // GPSResponse in results[0], and this unboxing cast would then throw
            // InvalidCastException.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/AddVehicle", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse AddVehicle(AddVehicle rec) {
            // AddVehicle sends BTSerial, Name and ClientID in a single wrapped element. Because
            // the parameter style is Wrapped, the parameter name rec becomes the child element
            // name on the wire, so renaming the parameter changes the request XML the server
            // receives.
            object[] results = this.Invoke("AddVehicle", new object[] {
                        rec});
            // A rejection the server reports through success, errorMessage, detailErrorMessage and
            // errorCode arrives here as ordinary data. Only SOAP faults and transport errors
            // throw.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddVehicle(AddVehicle rec, System.AsyncCallback callback, object asyncState) {
            // This pairs only with EndAddVehicle. The IAsyncResult returned here is the one handle
            // for collecting the reply, and losing it loses both the GPSResponse and any error. A
            // null callback is allowed; the caller can then wait on AsyncWaitHandle instead.
            return this.BeginInvoke("AddVehicle", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndAddVehicle(System.IAsyncResult asyncResult) {
            // Blocks until the AddVehicle reply has arrived if it has not already. Failures
            // surface here as the same exceptions the synchronous AddVehicle would raise.
            object[] results = this.EndInvoke(asyncResult);
            // Casting to GPSResponse is a reference conversion, so a null results[0] would come
            // back as null instead of throwing. The int unboxing in EndLogin has no such path.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/VehiclesNameChanged", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VehiclesNameChanged(VehiclesNameChanged rec) {
            // VehiclesNameChanged sends only a ClientID and gets back a DataSet. The serializer
            // rebuilds that DataSet from the schema and rows carried in the reply, so its tables
            // and columns are whatever the server sent.
            object[] results = this.Invoke("VehiclesNameChanged", new object[] {
                        rec});
            // Unlike the GPSResponse operations, this reply has no dedicated success or error
            // fields. The DataSet's contents are the whole answer, and only faults arrive as
            // exceptions.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginVehiclesNameChanged(VehiclesNameChanged rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of the same query. The DataSet becomes available only through
            // EndVehiclesNameChanged with the IAsyncResult returned here.
            return this.BeginInvoke("VehiclesNameChanged", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndVehiclesNameChanged(System.IAsyncResult asyncResult) {
            // Waits for the VehiclesNameChanged reply and collects it, rethrowing any fault or
            // network error the request met.
            object[] results = this.EndInvoke(asyncResult);
            // Given the IAsyncResult of another operation, this would find a GPSResponse, int or
            // bool in results[0] and throw InvalidCastException.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/ConfirmVehicleNameChange", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ConfirmVehicleNameChange(ConfirmVehicleNameChange rec) {
            // ConfirmVehicleNameChange sends the MAN and Name strings. The serializer writes
            // fields in declaration order, so reordering them in the request class changes the XML
            // that is sent.
            object[] results = this.Invoke("ConfirmVehicleNameChange", new object[] {
                        rec});
            // The answer is a single bool with no error text. A server fault still arrives as a
            // SoapException from Invoke rather than as false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginConfirmVehicleNameChange(ConfirmVehicleNameChange rec, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of the confirmation. callback and asyncState behave as they do
            // for BeginLogin.
            return this.BeginInvoke("ConfirmVehicleNameChange", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndConfirmVehicleNameChange(System.IAsyncResult asyncResult) {
            // Collects the confirmation outcome, blocking until it is available and rethrowing any
            // failure.
            object[] results = this.EndInvoke(asyncResult);
            // Unboxes the bool the server returned. A result handle from an operation with another
            // return type would throw here.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/Departure", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse Departure(DepartureRecord rec) {
            // Departure posts a DepartureRecord holding only deviceID and timeStamp. No position,
            // speed or status fields are part of this request.
            object[] results = this.Invoke("Departure", new object[] {
                        rec});
            // Every operation from Departure through PinCode returns a GPSResponse, so the same
            // success and error fields apply to each of them.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeparture(DepartureRecord rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous Departure. The request object is passed by reference in the parameter
            // array, in the same way as the synchronous call.
            return this.BeginInvoke("Departure", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndDeparture(System.IAsyncResult asyncResult) {
            // Returns the Departure reply once the call has finished, and throws here if it
            // failed.
            object[] results = this.EndInvoke(asyncResult);
            // The cast matches the GPSResponse return type declared on Departure.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/Arrival", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse Arrival(ArrivalRecord rec) {
            // Arrival adds latitude, longitude, gpsStatus, maxSpeed, Distance and StopIdle to
            // deviceID and timeStamp. Distance is declared int here and double in TripRecord, so
            // the two operations carry it as different XML types.
            object[] results = this.Invoke("Arrival", new object[] {
                        rec});
            // The GPSResponse is returned exactly as received, and nothing here checks success.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginArrival(ArrivalRecord rec, System.AsyncCallback callback, object asyncState) {
            // Non-blocking Arrival. As with the other Begin methods, the IAsyncResult must later
            // go to EndArrival alone.
            return this.BeginInvoke("Arrival", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndArrival(System.IAsyncResult asyncResult) {
            // Waits for the Arrival reply if needed and raises any fault from the request.
            object[] results = this.EndInvoke(asyncResult);
            // Yields the GPSResponse that the server returned for Arrival.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/CustomEvent", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse CustomEvent(CustomEventRecord rec) {
            // CustomEvent carries a position sample plus a bool state and an int eventType. This
            // class defines no values for eventType; it passes through whatever the caller sets.
            object[] results = this.Invoke("CustomEvent", new object[] {
                        rec});
            // The server's verdict on the custom event comes back in the usual GPSResponse fields.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCustomEvent(CustomEventRecord rec, System.AsyncCallback callback, object asyncState) {
            // Starts CustomEvent asynchronously. The callback may run on a worker thread rather
            // than the thread that called this method.
            return this.BeginInvoke("CustomEvent", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndCustomEvent(System.IAsyncResult asyncResult) {
            // Completes CustomEvent, rethrowing any SOAP fault or network error raised during the
            // call.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the first result element to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/PowerUp", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse PowerUp(PowerUpRecord rec) {
            // PowerUpRecord, GPSLostRecord and GPSFoundRecord have identical fields: deviceID,
            // timeStamp, latitude, longitude and gpsStatus. The operation name and the record type
            // are all that tell the server which event occurred.
            object[] results = this.Invoke("PowerUp", new object[] {
                        rec});
            // Returns the PowerUp reply unchanged.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPowerUp(PowerUpRecord rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous PowerUp. It is collected only with EndPowerUp.
            return this.BeginInvoke("PowerUp", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndPowerUp(System.IAsyncResult asyncResult) {
            // Blocks until PowerUp finishes and throws if it failed.
            object[] results = this.EndInvoke(asyncResult);
            // The GPSResponse element for PowerUp.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/GPSLost", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse GPSLost(GPSLostRecord rec) {
            // Sends a GPSLostRecord. It has the same shape as PowerUpRecord, so only the action
            // and element names differ on the wire.
            object[] results = this.Invoke("GPSLost", new object[] {
                        rec});
            // Returns the server's answer to GPSLost.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGPSLost(GPSLostRecord rec, System.AsyncCallback callback, object asyncState) {
            // Non-blocking GPSLost. callback and asyncState follow the pattern of the other Begin
            // methods.
            return this.BeginInvoke("GPSLost", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndGPSLost(System.IAsyncResult asyncResult) {
            // Collects GPSLost, rethrowing any failure.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the GPSLost reply to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/GPSFound", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse GPSFound(GPSFoundRecord rec) {
            // Sends a GPSFoundRecord. It has the same fields as GPSLostRecord, and the operation
            // name distinguishes it.
            object[] results = this.Invoke("GPSFound", new object[] {
                        rec});
            // Returns the server's answer to GPSFound.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGPSFound(GPSFoundRecord rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous GPSFound.
            return this.BeginInvoke("GPSFound", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndGPSFound(System.IAsyncResult asyncResult) {
            // Collects GPSFound, blocking if the call is still in progress.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the GPSFound reply to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/BreadCrumb", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse BreadCrumb(BreadCrumbRecord rec) {
            // BreadCrumb sends a position sample with currentSpeed and heading as ints, alongside
            // deviceID, timeStamp and gpsStatus.
            object[] results = this.Invoke("BreadCrumb", new object[] {
                        rec});
            // Returns the BreadCrumb reply without inspecting it.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBreadCrumb(BreadCrumbRecord rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous BreadCrumb. It lets a caller keep working while each sample is posted.
            return this.BeginInvoke("BreadCrumb", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndBreadCrumb(System.IAsyncResult asyncResult) {
            // Waits for the BreadCrumb reply and raises any error.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the BreadCrumb reply to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/KeyOnStart", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse KeyOnStart(KeyOnStartRecord rec) {
            // KeyOnStartRecord carries no timestamp or position, only deviceID and an int
            // StopIdle.
            object[] results = this.Invoke("KeyOnStart", new object[] {
                        rec});
            // Returns the KeyOnStart reply.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginKeyOnStart(KeyOnStartRecord rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous KeyOnStart.
            return this.BeginInvoke("KeyOnStart", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndKeyOnStart(System.IAsyncResult asyncResult) {
            // Collects KeyOnStart, rethrowing any failure.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the KeyOnStart reply to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/AntennaFault", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse AntennaFault(AntennaFaultRecord rec) {
            // AntennaFault sends a position sample with one int Flag. This class does not define
            // what the Flag values mean.
            object[] results = this.Invoke("AntennaFault", new object[] {
                        rec});
            // Returns the AntennaFault reply.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAntennaFault(AntennaFaultRecord rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous AntennaFault.
            return this.BeginInvoke("AntennaFault", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndAntennaFault(System.IAsyncResult asyncResult) {
            // Collects AntennaFault and throws if it failed.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the AntennaFault reply to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/Trip", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse Trip(TripRecord rec) {
            // Trip is the widest record: StartTime and StopTime, a position, gpsStatus, maxSpeed,
            // a double Distance, StopIdle, Heading, and three int flags for invalid ignition, fix
            // failure and signal strength warning.
            object[] results = this.Invoke("Trip", new object[] {
                        rec});
            // Returns the Trip reply as received.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTrip(TripRecord rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous Trip. The full record is sent in one request, just as in the blocking
            // call.
            return this.BeginInvoke("Trip", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndTrip(System.IAsyncResult asyncResult) {
            // Waits for the Trip reply and rethrows any fault or network error.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the Trip reply to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/CheckVersion", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse CheckVersion(CheckVersion rec) {
            // CheckVersion sends the version as one string, whereas CheckVersion2 splits it into
            // int Major, Minor and Revision; both include AppName and ClientID. For version 1.2.2,
            // CheckVersion would carry Version "1.2.2", while CheckVersion2 would carry Major 1,
            // Minor 2 and Revision 2.
            object[] results = this.Invoke("CheckVersion", new object[] {
                        rec});
            // The server's answer comes back in GPSResponse, and the result string is one place it
            // can return text.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCheckVersion(CheckVersion rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous CheckVersion. It lets a version check run without holding up the
            // caller.
            return this.BeginInvoke("CheckVersion", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndCheckVersion(System.IAsyncResult asyncResult) {
            // Collects CheckVersion, blocking until done and rethrowing failures.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the CheckVersion reply to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/CheckVersion2", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse CheckVersion2(CheckVersion2 rec) {
            // Same check as CheckVersion but with numeric version parts. The ints are written as
            // separate elements, so no string parsing is needed on either side.
            object[] results = this.Invoke("CheckVersion2", new object[] {
                        rec});
            // Returns the CheckVersion2 reply.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCheckVersion2(CheckVersion2 rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous CheckVersion2.
            return this.BeginInvoke("CheckVersion2", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndCheckVersion2(System.IAsyncResult asyncResult) {
            // Collects CheckVersion2 and throws on failure.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the CheckVersion2 reply to GPSResponse.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/passivewebservices/PinCode", RequestNamespace="http://203.0.113.10/passivewebservices/", ResponseNamespace="http://203.0.113.10/passivewebservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GPSResponse PinCode(PinCode rec) {
            // PinCode sends a Pin string with a ClientID, and the server's verdict comes back in
            // the GPSResponse fields.
            object[] results = this.Invoke("PinCode", new object[] {
                        rec});
            // Returns the PinCode reply unchanged.
            return ((GPSResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPinCode(PinCode rec, System.AsyncCallback callback, object asyncState) {
            // Asynchronous PinCode. Like every Begin method here, it must be matched by its own
            // End method.
            return this.BeginInvoke("PinCode", new object[] {
                        rec}, callback, asyncState);
        }
        
        /// <remarks/>
        public GPSResponse EndPinCode(System.IAsyncResult asyncResult) {
            // Waits for PinCode and rethrows any SOAP fault or transport error.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the PinCode reply to GPSResponse, the last of the operations that share this
            // return type.
            return ((GPSResponse)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Login))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddVehicle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VehiclesNameChanged))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfirmVehicleNameChange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepartureRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ArrivalRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomEventRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PowerUpRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GPSLostRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GPSFoundRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BreadCrumbRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KeyOnStartRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AntennaFaultRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TripRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CheckVersion))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CheckVersion2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PinCode))]
    public class GPSRecord {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class Login : GPSRecord {
        
        /// <remarks/>
        public string user;
        
        /// <remarks/>
        public string pass;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class GPSResponse {
        
        /// <remarks/>
        public bool success;
        
        /// <remarks/>
        public string errorMessage;
        
        /// <remarks/>
        public string detailErrorMessage;
        
        /// <remarks/>
        public int errorCode;
        
        /// <remarks/>
        public string result;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class PinCode : GPSRecord {
        
        /// <remarks/>
        public string Pin;
        
        /// <remarks/>
        public int ClientID;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class CheckVersion2 : GPSRecord {
        
        /// <remarks/>
        public string AppName;
        
        /// <remarks/>
        public int Major;
        
        /// <remarks/>
        public int Minor;
        
        /// <remarks/>
        public int Revision;
        
        /// <remarks/>
        public int ClientID;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class CheckVersion : GPSRecord {
        
        /// <remarks/>
        public string AppName;
        
        /// <remarks/>
        public string Version;
        
        /// <remarks/>
        public int ClientID;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class TripRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime StartTime;
        
        /// <remarks/>
        public System.DateTime StopTime;
        
        /// <remarks/>
        public double latitude;
        
        /// <remarks/>
        public double longitude;
        
        /// <remarks/>
        public int gpsStatus;
        
        /// <remarks/>
        public int maxSpeed;
        
        /// <remarks/>
        public double Distance;
        
        /// <remarks/>
        public int StopIdle;
        
        /// <remarks/>
        public int Heading;
        
        /// <remarks/>
        public int InvalidIgnitionFlag;
        
        /// <remarks/>
        public int FixFailureFlag;
        
        /// <remarks/>
        public int SignalStrengthWarningFlag;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class AntennaFaultRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime timeStamp;
        
        /// <remarks/>
        public double latitude;
        
        /// <remarks/>
        public double longitude;
        
        /// <remarks/>
        public int gpsStatus;
        
        /// <remarks/>
        public int Flag;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class KeyOnStartRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public int StopIdle;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class BreadCrumbRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime timeStamp;
        
        /// <remarks/>
        public double latitude;
        
        /// <remarks/>
        public double longitude;
        
        /// <remarks/>
        public int gpsStatus;
        
        /// <remarks/>
        public int currentSpeed;
        
        /// <remarks/>
        public int heading;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class GPSFoundRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime timeStamp;
        
        /// <remarks/>
        public double latitude;
        
        /// <remarks/>
        public double longitude;
        
        /// <remarks/>
        public int gpsStatus;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class GPSLostRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime timeStamp;
        
        /// <remarks/>
        public double latitude;
        
        /// <remarks/>
        public double longitude;
        
        /// <remarks/>
        public int gpsStatus;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class PowerUpRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime timeStamp;
        
        /// <remarks/>
        public double latitude;
        
        /// <remarks/>
        public double longitude;
        
        /// <remarks/>
        public int gpsStatus;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class CustomEventRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime timeStamp;
        
        /// <remarks/>
        public double latitude;
        
        /// <remarks/>
        public double longitude;
        
        /// <remarks/>
        public int gpsStatus;
        
        /// <remarks/>
        public bool state;
        
        /// <remarks/>
        public int eventType;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class ArrivalRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime timeStamp;
        
        /// <remarks/>
        public double latitude;
        
        /// <remarks/>
        public double longitude;
        
        /// <remarks/>
        public int gpsStatus;
        
        /// <remarks/>
        public int maxSpeed;
        
        /// <remarks/>
        public int Distance;
        
        /// <remarks/>
        public int StopIdle;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class DepartureRecord : GPSRecord {
        
        /// <remarks/>
        public string deviceID;
        
        /// <remarks/>
        public System.DateTime timeStamp;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class ConfirmVehicleNameChange : GPSRecord {
        
        /// <remarks/>
        public string MAN;
        
        /// <remarks/>
        public string Name;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class VehiclesNameChanged : GPSRecord {
        
        /// <remarks/>
        public int ClientID;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://203.0.113.10/passivewebservices/")]
    public class AddVehicle : GPSRecord {
        
        /// <remarks/>
        public string BTSerial;
        
        /// <remarks/>
        public string Name;
        
        /// <remarks/>
        public int ClientID;
    }
}
