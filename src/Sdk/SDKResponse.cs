/*
 * Carries an SDK call's name, status and message; overloads that leave out the status set it to
 * CANCELED and those that leave out the message set it to "UNDEFINED".
 */
namespace Sdk {
    public struct SDKResponse {
        public string name;
        public SDKStatus status;
        public string message;
        public SDKResponse(string name, SDKStatus status, string message) {
            this.name = name;
            this.status = status;
            this.message = message;
        }

        public SDKResponse(string name, SDKStatus status) {
            this.name = name;
            this.status = status;
            this.message = "UNDEFINED";
        }

        public SDKResponse(string name, string message) {
            this.name = name;
            this.status = SDKStatus.CANCELED;
            this.message = message;
        }

        public SDKResponse(string name) {
            this.name = name;
            this.status = SDKStatus.CANCELED;
            this.message = "UNDEFINED";
        }

        /// <summary>
        /// For new SDKResponse("x") this gives: SDK: x, status: CANCELED, message: 'UNDEFINED'.
        /// </summary>
        public override string ToString() {
            return string.Format("SDK: {0}, status: {1}, message: '{2}'", name, status, message);
        }
    }
}
