// Stand-in for Internet Explorer's window.showModalDialog, which current browsers lack; IE keeps its own.
// It opens url in a new window sized from dialogWidth/dialogHeight, stops the click's postback (IE's
// dialog held the page while open), and once that window has closed with returnValue 'refresh'
// reloads the page, as the approval lists' script does with the value the dialog returns.
if (!window.showModalDialog) {
    window.showModalDialog = function (url, args, features) {
        var size = function (name) { var m = new RegExp(name + ':\\s*(\\d+)').exec(features || ''); return m ? m[1] : ''; };
        var win = window.open(url, '_blank', 'width=' + size('dialogWidth') + ',height=' + size('dialogHeight'));
        if (window.event) window.event.preventDefault();
        var timer = setInterval(function () {
            if (win && !win.closed) return;
            clearInterval(timer);
            if (win && win.returnValue == 'refresh') window.location.reload();
        }, 500);
    };
}
