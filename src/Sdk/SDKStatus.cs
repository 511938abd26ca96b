/*
 * Two outcomes an SDK call reports: success, or cancellation.
 */
namespace Sdk {
    public enum SDKStatus {
        SUCCESS,
        CANCELED
    }
}
