// Phóng to ảnh của chi tiết món ăn; bấm vào nền để đóng
window.imageGallery = {
    showLightbox: function (src) {
        var overlay = document.createElement("div");
        overlay.className = "lightbox";
        overlay.style.cssText = "position:fixed;inset:0;background:rgba(0,0,0,.8);display:flex;align-items:center;justify-content:center;z-index:2000;cursor:zoom-out";
        var img = document.createElement("img");
        img.src = src;
        img.style.cssText = "max-width:90vw;max-height:90vh";
        overlay.appendChild(img);
        overlay.onclick = function () { overlay.remove(); };
        document.body.appendChild(overlay);
    }
};
