// Client half of the Ajax stand-in (stubs/Ajax): Ajax.CallService(callback, method, args...)
// posts the call to Ajax.servicePath and hands the result (text, or parsed JSON) to callback;
// a failure goes to Ajax.onError, a time-out to Ajax.onTimeout.
var Ajax = {
    servicePath: location.pathname,
    onError: null,
    onTimeout: null,
    CallService: function (callback, method) {
        return Ajax._call(true, callback, method, Array.prototype.slice.call(arguments, 2));
    },
    CallServiceSync: function (callback, method) {
        return Ajax._call(false, callback, method, Array.prototype.slice.call(arguments, 2));
    },
    _call: function (async, callback, method, args) {
        var onError = Ajax.onError, onTimeout = Ajax.onTimeout;
        var body = "ajax_method=" + encodeURIComponent(method);
        for (var i = 0; i < args.length; i++) {
            body += "&a" + i + "=" + encodeURIComponent(JSON.stringify(args[i] === undefined ? null : args[i]));
        }
        var xhr = new XMLHttpRequest();
        xhr.open("POST", Ajax.servicePath, async);
        xhr.setRequestHeader("Content-Type", "text/plain; charset=UTF-8");
        var done = function () {
            var result = xhr.responseText;
            if (xhr.status != 200) {
                if (onError) onError(result);
                return;
            }
            if ((xhr.getResponseHeader("Content-Type") || "").indexOf("json") >= 0) {
                result = JSON.parse(result);
            }
            if (callback) callback(result);
        };
        if (async) {
            xhr.onreadystatechange = function () { if (xhr.readyState == 4 && xhr.status != 0) done(); };
            xhr.ontimeout = function () { if (onTimeout) onTimeout("timeout"); };
        }
        xhr.send(body);
        if (!async) done();
    }
};
